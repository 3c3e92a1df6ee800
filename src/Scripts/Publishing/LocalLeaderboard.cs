/*
 * Keeps scores and achievement progress on the device in PlayerPrefs. OnCreate loads both stores
 * and OnDestroy writes them back, so changes made between the two live only in memory. Post keeps
 * the best weight per level, and every operation raises its success notification synchronously.
 * Scores are stored as "count;weight;location" entries joined by ':', and achievements as
 * "id;progress;published" entries joined by ':'.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LocalLeaderboard : Leaderboard
{
    /// <summary>
    /// Raised by both ShowLeaderboard and ShowAchievements so a listener can draw its own screen
    /// from this object.
    /// </summary>
    public event Action<LocalLeaderboard> onShown;
    /// <summary>
    /// Best result per level, keyed by the Level.Type name.
    /// </summary>
    public Dictionary<string, Statistic.Result> results;
    /// <summary>
    /// Per achievement id: key holds the progress and data holds the published flag.
    /// </summary>
    private Dictionary<string, Constants.Pair<float, bool>> achievementsStatus;
    /// <summary>
    /// Most recently posted result, even when it did not beat the stored best.
    /// </summary>
    private Statistic.Result lastOne;
    private bool loadCompleted;
    private bool loadComplete { get { return loadCompleted; } set { Debug.Log("loadCompleted set to " + value); loadCompleted = value; } }

    /// <summary>
    /// Persists both stores when this object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        WriteResults(results);
        WriteAchievements(achievementsStatus);
    }
    protected override void OnCreate()
    {
        results = ReadResults();
        ReadAchivements();
    }

    /// <summary>
    /// Always reports success, whether or not the new result replaced the stored one.
    /// </summary>
    public override void Post(Statistic.Result result)
    {
        AddResult(result.location, result, results);
        lastOne = result;
        NotifyPosteSuccess();
    }

    public override void ShowLeaderboard()
    {
        if (onShown != null)
        {
        onShown(this);
        }
        NotifyShowSuccess();
    }

    public int ResultsCount()
    {
        return results.Count;
    }

    public Statistic.Result[] GetResults()
    {
        return new List<Statistic.Result>(results.Values).ToArray();
    }

    public Statistic.Result GetResult()
    {
        return lastOne;
    }

    /// <summary>
    /// Returns null when no result exists for that level.
    /// </summary>
    public Statistic.Result GetResult(Level.Type type)
    {
        string key = type.ToString();
        if (results.ContainsKey(key))
        {
        return results[key];
        }
        return null;
    }
    public void DeleteResult(Level.Type type)
    {
        results.Remove(type.ToString());
    }

    /// <summary>
    /// Keeps the higher weight per level. With a stored 120, a new 95 is dropped and a new 150
    /// replaces it. An equal weight keeps the old entry because the test is strict. The result's
    /// location is overwritten with currentLevel.
    /// </summary>
    private void AddResult(Level.Type currentLevel, Statistic.Result result, Dictionary<string, Statistic.Result> results)
    {
        Debug.Log("LocalLeaderboards::AddResult");
        string key = currentLevel.ToString();
        result.location = currentLevel;
        if (results.ContainsKey(key) == false)
        {
        results.Add(key, result);
        }
        else
        {
        if (results[key].weight < result.weight)
        {
            results[key] = result;
        }
        }
        Debug.Log("LocalLeaderboards::AddResult : "+ key + " : " + result.weight);
    }

    #region save/load
    /// <summary>
    /// A missing key yields an empty dictionary, because the single empty entry has fewer than
    /// three fields and is skipped. Parsing is not guarded, and two entries with the same location
    /// make Add throw.
    /// </summary>
    private Dictionary<string, Statistic.Result> ReadResults()
    {
        Dictionary<string, Statistic.Result> toReturn = new Dictionary<string, Statistic.Result>();
        string[] highscores = PlayerPrefs.GetString("Highscore", string.Empty).Split(":"[0]);
        foreach (string top in highscores)
        {
        string[] resultString = top.Split(";"[0]);
        if (resultString.Length != 3)
        {
            continue;
        }
        Statistic.Result result = new Statistic.Result(int.Parse(resultString[0]), float.Parse(resultString[1]), (Level.Type)(int.Parse(resultString[2])));
        toReturn.Add(result.location.ToString(), result);
        }
        return toReturn;
    }

    /// <summary>
    /// With no results the key is deleted rather than stored empty. Two results produce e.g.
    /// "3;120;2:1;95;4", the trailing ':' being removed.
    /// </summary>
    private void WriteResults(Dictionary<string, Statistic.Result> results)
    {
        if (results.Count == 0)
        {
        PlayerPrefs.DeleteKey("Highscore");
        return;
        }
        string resultString = string.Empty;
        foreach (KeyValuePair<string, Statistic.Result> pair in results)
        {
        resultString += pair.Value.count + ";" + pair.Value.weight + ";" + (int)pair.Value.location + ":";
        }
        resultString = resultString.Remove(resultString.Length - ":".Length);
        PlayerPrefs.SetString("Highscore", resultString);
    }
    #endregion

    /// <summary>
    /// Unlock sets progress to 1 on the local fraction scale; an existing entry keeps its published
    /// flag.
    /// </summary>
    public override void AchievementUnlock(string id)
    {
        if (achievementsStatus.ContainsKey(id))
        {
            achievementsStatus[id].key = 1f;
        }
        else
        {
        achievementsStatus[id] = new Constants.Pair<float, bool> { key = 1f };
        }
        NotifyUnclocked(id);
    }

    /// <summary>
    /// Stores progress as given; the published flag is not changed here.
    /// </summary>
    public override void AchievementUpdate(string id, float progress)
    {
        if (achievementsStatus.ContainsKey(id))
        {
        achievementsStatus[id].key = progress;
        }
        else
        {
        achievementsStatus[id] = new Constants.Pair<float, bool> { key = progress };
        }
        NotifyUpdated(id, progress);
    }

    public override void ShowAchievements()
    {
        if (onShown != null)
        {
        onShown(this);
        }
        NotifyAchievementShowSuccess();
    }

    /// <summary>
    /// Unknown ids report 0 progress.
    /// </summary>
    public float GetAchievementStatus(string id)
    {
        return achievementsStatus.ContainsKey(id) ? achievementsStatus[id].key : 0;
    }

    /// <summary>
    /// Ids whose published flag is false; callers mark each one with SetPublished once it has been
    /// sent elsewhere.
    /// </summary>
    public string[] UnPublishedAchievements()
    {
        List<string> toReturn = new List<string>();
        foreach (KeyValuePair<string, Constants.Pair<float, bool>> pairValue in achievementsStatus)
        {
        if (pairValue.Value.data == false)
        {
            toReturn.Add(pairValue.Key);
        }
        }
        return toReturn.ToArray();
    }

    /// <summary>
    /// Ids not in the store are ignored.
    /// </summary>
    public void SetPublished(string id)
    {
        if (achievementsStatus.ContainsKey(id))
        {
        achievementsStatus[id].data = true;
        }
    }

    private void ReturnResult(Dictionary<string, Constants.Pair<float, bool>> res)
    {
        achievementsStatus = res;
    }

    /// <summary>
    /// An empty record gives an empty store. Each entry must have three ';'-separated fields. The
    /// third field is read with bool.Parse, which accepts the "True"/"False" text that
    /// WriteAchievements produces.
    /// </summary>
    private void ReadAchivements()
    {
        Dictionary<string, Constants.Pair<float, bool>> toReturn = new Dictionary<string, Constants.Pair<float, bool>>();
        string record = PlayerPrefs.GetString("Achievements", string.Empty);
        if (record == string.Empty)
        {
        ReturnResult(toReturn);
        return;
        }
        string[] buff = record.Split(":"[0]);
        foreach (string top in buff)
        {
        string[] keyValue = top.Split(";"[0]);
        toReturn.Add(keyValue[0], new Constants.Pair<float, bool> { key = float.Parse(keyValue[1]), data = bool.Parse(keyValue[2]) });
        }
        ReturnResult(toReturn);
    }

    /// <summary>
    /// Unlike WriteResults, this always writes the key, storing an empty string when there are no
    /// achievements.
    /// </summary>
    private void WriteAchievements(Dictionary<string, Constants.Pair<float, bool>> achievements)
    {
        string record = string.Empty;
        foreach (KeyValuePair<string, Constants.Pair<float, bool>> pair in achievements)
        {
            record += pair.Key + ";" + pair.Value.key + ";" + pair.Value.data+":";
        }
        if (record.Length > 0)
        {
            record = record.Remove(record.Length - 1);
        }
        PlayerPrefs.SetString("Achievements", record);
    }
}
