namespace GameEngine
{
    /// <summary>
    /// Cave ids; GameDatabase.GetCaves and ToolData.CaveId use their integer values.
    /// </summary>
    public enum ECaves
    {
        OLD_SILO = 1,
        STEPPE = 2,
        SUNNY_ROAD = 3
    }
}
