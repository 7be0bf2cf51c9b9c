/// <summary>
/// Global debug switches and overrides, each starting at its declared default value.
/// </summary>
public static class DebugSettings
{
    public static bool ToolsOpened;
    public static bool NeedCoins;
    public static bool NeedDeleteSaves;
    public static int ForceJailAddTime = -1; // default -1
    public static int ForceTutorial = -1; // default -1
    public static int ScoresMultiplay = 1;
}
