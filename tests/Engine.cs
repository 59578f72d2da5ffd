using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test a fresh engine on an empty persistentDataPath, with the host's scenes registered.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Directory.CreateDirectory(DataPath);
		EngineHost.Reset(DataPath);
		Scenes.RegisterAll();
	}

	public virtual void Dispose()
	{
		EngineHost.Reset(DataPath);
		Directory.Delete(DataPath, true);
	}
}
