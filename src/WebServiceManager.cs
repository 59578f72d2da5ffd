using ZalraVio.Gaming.Engine;

/// <summary>
/// Empty subclass used as the concrete component. All behaviour lives in _WebServiceManager.
/// </summary>
public class WebServiceManager : _WebServiceManager
{
}
