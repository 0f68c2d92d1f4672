/*
 * Keeps a Mission per level id and stores the whole set as one JSON array string in PlayerPrefs.
 * LoadMissions parses saved data when it exists; otherwise it builds fresh missions with only the
 * first level unlocked. Both paths read LevelManager.levels, so levels must be loaded first.
 * SaveMissions writes the current dictionary back and flushes PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

public static class MissionManager
{
    private const string SavedMissions = "SavedMissions";
    public static Dictionary<Guid, Mission> missions = new Dictionary<Guid, Mission>();

    private static void ParseMissions(string text)
    {
        var json = JSON.Parse(text).AsArray;
        missions.Clear();

        for (int i = 0; i < json.Count; i++)
        {
            var item = json[i].AsObject;
            // If an id is saved twice, Add throws.
            var id = new Guid(item["levelId"]);
            var mission = new Mission
            {
                unlocked = item["unlocked"].AsBool,
                completed = item["completed"].AsBool,
                flawless = item["flawless"].AsBool,
                ontime = item["ontime"].AsBool,
                domination = item["domination"].AsBool
            };
        
            missions.Add(id, mission);
        }

        // levels added after the missions were saved
        foreach (var level in LevelManager.levels)
        {
            // New levels get locked, incomplete missions. Saved entries for ids no longer in
            // levels are kept.
            if (!missions.ContainsKey(level.levelId))
                missions.Add(level.levelId, new Mission());
        }
    }

    private static void CreateFirstTimeMissions()
    {
        // Replaces the dictionary object rather than clearing it. At least one level must be
        // loaded, since the first one is then unlocked by index.
        missions = new Dictionary<Guid, Mission>();

        foreach (var level in LevelManager.levels)
        {
            missions.Add(level.levelId, new Mission());
        }

        // first level is unlocked by default
        missions[LevelManager.levels[0].levelId].unlocked = true;
    }

    public static void LoadMissions()
    {
        // Returns an empty string when nothing has been saved.
        var missionsPrefs = PlayerPrefs.GetString(SavedMissions);

        if (!string.IsNullOrEmpty(missionsPrefs))
        {
            ParseMissions(missionsPrefs);
        }
        else
        {
            CreateFirstTimeMissions();
        }
    }

    public static void SaveMissions()
    {
        var mainJson = new JSONArray();

        foreach (var item in missions)
        {
            var json = new JSONClass();

            json["levelId"] = item.Key.ToString();
            // Booleans are written as True or False text and read back with AsBool.
            json["unlocked"] = item.Value.unlocked.ToString();
            json["completed"] = item.Value.completed.ToString();
            json["flawless"] = item.Value.flawless.ToString();
            json["ontime"] = item.Value.ontime.ToString();
            json["domination"] = item.Value.domination.ToString();

            mainJson.Add(json);
        }

        PlayerPrefs.SetString(SavedMissions, mainJson.ToString());
        // Writes to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
