/// <summary>
/// Per-level progress flags; MissionManager creates, saves and restores them.
/// </summary>
public class Mission
{
    public bool unlocked;
    public bool completed;
    public bool flawless;
    public bool ontime;
    public bool domination;
}
