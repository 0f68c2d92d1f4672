/*
 * Plain data for loaded levels. Each Level holds a tree of Items through subitems, and LevelMode
 * lists the integer values Level.mode may take.
 */
using System.Collections.Generic;
using System;

public class Item
{
    public string content = string.Empty;
    public bool correct;
    public bool shuffle;
    public bool reverse;
    public int flyTime;
    public int memoryTime;
    public int speed;
    public List<Item> subitems = new List<Item>();
}

public class Level
{
    /// <summary>
    /// Stays Guid.Empty until loading sets it; MissionManager keys progress by this id.
    /// </summary>
    public Guid levelId = Guid.Empty;
    public int mode;
    public bool shuffle;
    public int awardTime;
    public int successLimit;
    public List<Item> items = new List<Item>();
}

public class LevelMode
{
    public const int Normal = 0;
    public const int Avalanche = 1;
    public const int Drag = 2;
}
