/// <summary>
/// Background tracks, as indexes into SoundManager.InGameSound. StorySelection is the menu track
/// (index 0, MainMenu plays it on start).
/// </summary>
public enum SoundType
{
    StorySelection,
    gamePlatform,
    nightPlatform,
    gameOver,
    complete
}
