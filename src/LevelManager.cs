/*
 * Keeps the loaded levels and the index of the current one as shared static state. Levels come
 * either from the bundled levels resource, a JSON array, or from a remote download.
 * CompleteRemoteLoading turns the downloaded text into a single-level list. Both sources replace
 * whatever was loaded before. Parsing maps JSON keys onto Level and Item, recursing through
 * subitems, and navigation only moves the index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

public static class LevelManager
{
    public const string DownloadUrl = "https://levels.example/theon-editor/levels/play/{0}";

    public static List<Level> levels = new List<Level>();

    private static int currentIndex = 0;

    private static Level LoadLevel(JSONNode json)
    {
        var l = new Level();
        // A LevelId that is not a valid Guid string makes the constructor throw and stops the
        // load.
        l.levelId = new Guid(json["LevelId"]);
        l.mode = json["Mode"].AsInt;
        l.shuffle = json["Shuffle"].AsBool;
        l.awardTime = json["AwardTime"].AsInt;
        l.successLimit = json["SuccessLimit"].AsInt;

        for (int i = 0; i < json["Items"].Count; i++)
        {
            var item = LoadItem(json["Items"][i]);
            l.items.Add(item);
        }

        return l;
    }

    private static Item LoadItem(JSONNode json)
    {
        var item = new Item();
        // Content passes through localization, so operator symbols are converted here.
        item.content = LocalizationManager.LocalizeContent(json["Content"]);
        // A missing Correct key counts as false.
        item.correct = json["Correct"] != null ? json["Correct"].AsBool : false;
        item.shuffle = json["Shuffle"].AsBool;
        item.reverse = json["Reverse"].AsBool;
        item.flyTime = json["FlyTime"].AsInt;
        item.memoryTime = json["MemoryTime"].AsInt;
        item.speed = json["Speed"].AsInt;

        for (int i = 0; i < json["Subitems"].Count; i++)
        {
            var subitem = LoadItem(json["Subitems"][i]);
            item.subitems.Add(subitem);
        }

        return item;
    }

    private static string ParseUrl(string url)
    {
        var id = url.Replace("theon:", string.Empty).Replace("/", string.Empty);
        return string.Format(DownloadUrl, id);
    }

    public static WWW LoadRemote(string url)
    {
        var requestUrl = ParseUrl(url);
        // Only starts the request; parsing happens in CompleteRemoteLoading.
        return new WWW(requestUrl);
    }

    public static void CompleteRemoteLoading(string text)
    {
        var json = JSON.Parse(text);

        levels.Clear();
        levels.Add(LoadLevel(json));
    }

    public static void LoadAllLevels()
    {
        var asset = Resources.Load<TextAsset>("levels");
        var json = JSON.Parse(asset.text);

        levels.Clear();
        for (int i = 0; i < json.Count; i++)
            levels.Add(LoadLevel(json[i]));
    }

    public static void GotoLevel(int index)
    {
        // Stored as given; GetCurrentLevel indexes levels with it.
        currentIndex = index;
    }

    public static bool GotoNextLevel()
    {
        // On the last level the index stays put and the method returns false.
        if (currentIndex < levels.Count - 1)
        {
            currentIndex++;
            return true;
        }

        return false;
    }

    public static void UnlockNextLevel()
    {
        // check the boundaries
        if (currentIndex + 1 < levels.Count)
        {
            // The next level's id must already be in MissionManager.missions, or the dictionary
            // lookup throws.
            var mission = MissionManager.missions[levels[currentIndex + 1].levelId];
            mission.unlocked = true; // unlock next level
        }
    }

    public static int GetCurrentLevelIndex()
    {
        return currentIndex;
    }

    public static Level GetCurrentLevel()
    {
        return levels[currentIndex];
    }
}
