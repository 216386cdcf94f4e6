/// <summary>
/// Integer keys under which MessageKit messages are posted and observed.
/// </summary>
public static class MessageKey
{
	public const int DatabaseInitialized = 0;
	public const int AppInitialized = 1;
	public const int ScreenSizeChanged = 2;
	public const int SoundChanged = 3;
}
