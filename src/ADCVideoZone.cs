/// <summary>
/// Pairs a zone ID string with its ADCVideoZoneType, both set once by the constructor.
/// </summary>
public class ADCVideoZone
{
	public string zoneId = string.Empty;

	public ADCVideoZoneType zoneType;

	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		this.zoneId = newZoneId;
		this.zoneType = newVideoZoneType;
	}
}
