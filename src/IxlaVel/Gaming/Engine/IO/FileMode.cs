/*
 * Three file modes: create or overwrite, append, or open an existing file.
 */
namespace IxlaVel.Gaming.Engine.IO
{
    public enum FileMode
    {
        CreateOverwirte,
        Append,
        Open

    }
}
