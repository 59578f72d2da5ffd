#region Namespaces

using System;
using System.Xml.Serialization;
using System.Collections.Generic;

#endregion

/// <summary>
/// Analytics data.
/// </summary>
[Serializable]
[XmlInclude(typeof(Event))]
public class AnalyticsData
{
	/// <summary>
	/// The app I.
	/// </summary>
	public string AppID_iOS;
	
	/// <summary>
	/// The app I.
	/// </summary>
	public string AppID_Android;

	/// <summary>
	/// The events.
	/// </summary>
	public List<Event> Events = new List<Event>();

	/// <summary>
	/// XmlSerializer builds instances through this constructor, so elements absent from the XML
	/// stay as empty IDs and an empty list.
	/// </summary>
	public AnalyticsData()
	{
		this.SetDefaults();
	}
	
	public void SetDefaults()
	{
		this.AppID_iOS = string.Empty;
		this.AppID_Android = string.Empty;
		this.Events = new List<Event>();
	}
}
