#region Namespaces

using System;
using System.Collections.Generic;

#endregion

/// <summary>
/// Event.
/// </summary>
[Serializable]
public class Event
{

	/// <summary>
	/// The name.
	/// </summary>
	public string Name;

	/// <summary>
	/// The parameters.
	/// </summary>
	public List<string> Parameters;

	/// <summary>
	/// Gives every instance an empty name and a non-null parameter list.
	/// </summary>
	public Event()
	{
		this.SetDefaults();
	}
	
	public void SetDefaults()
	{
		this.Name = string.Empty;
		this.Parameters = new List<string>();
	}
}
