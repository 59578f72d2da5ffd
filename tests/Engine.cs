using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test a fresh engine on an empty persistentDataPath, with the host's scenes registered;
/// records the scenes requested and what the game prints.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly List<string> Requested = new List<string>();
	protected readonly StringWriter Log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected EngineTest()
	{
		Directory.CreateDirectory(DataPath);
		EngineHost.Reset(DataPath);
		Scenes.RegisterAll();
		EngineHost.SceneRequested += Requested.Add;
		Console.SetOut(Log);
	}

	public virtual void Dispose()
	{
		EngineHost.SceneRequested -= Requested.Add;
		Console.SetOut(console);
		EngineHost.Reset(DataPath);
		Directory.Delete(DataPath, true);
	}
}
