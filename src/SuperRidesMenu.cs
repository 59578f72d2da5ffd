using IxlaVel.Gaming.Engine;

/// <summary>
/// Empty subclass used as the concrete component. All behaviour lives in _SuperRidesMenu.
/// </summary>
public class SuperRidesMenu : _SuperRidesMenu
{
}
