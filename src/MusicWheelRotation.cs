/// <summary>
/// Music wheel rotation.
/// </summary>
public class MusicWheelRotation : IxlaVel.Gaming.Engine._MusicWheelRotation
{
}
