/// <summary>
/// Declares no members; AdIDManager keeps an instance of it in goatBox.
/// </summary>
public class GoatInBox
{
}
