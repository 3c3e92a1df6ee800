/*
 * Implements the Leaderboard operations on the Gree SDK. Start checks connectivity, logs the user
 * in and fills gaList with the achievements the SDK returns; the achievement methods later search
 * that list. Scores go to the leaderboard ID picked from this class's levelNames by location minus
 * 2. Achievement ids are translated through Constants.current.ofAchivements before matching. The
 * show methods open the SDK dashboard. OnGUI draws an in-game achievement grid only while
 * showAchievements is true. The SDK callbacks report through currentAchievementID and
 * currentAchievementStatus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Gree;

public class OpenFeintAndroidAdapter : Leaderboard
{
    /// <summary>
    /// Achievements cached after login; empty until the SDK load callback runs.
    /// </summary>
    private List<Achievement> gaList = new List<Achievement>();

    public const float MAX_PROGRESS = 100f;

    public const float MIN_PROGRESS = 0f;

    /// <summary>
    /// Hides the base levelNames; Post in this class indexes this array, again at location - 2.
    /// </summary>
    public string[] levelNames = new string[]
    {
        "1181397",
        "1181407",
        "1181417",
        "1181427",
        "1181447",
        "1181457"
    };

    private string currentAchievementID;

    private float currentAchievementStatus;

    /// <summary>
    /// Index of the next achievement icon to load in the sequential chain.
    /// </summary>
    private int loadedAchievementPics = 0;

    /// <summary>
    /// Horizontal scroll offset subtracted from every grid x position in OnGUI.
    /// </summary>
    private float shift = 0f;

    /// <summary>
    /// Items per grid column in OnGUI.
    /// </summary>
    private int numRows = 3;

    /// <summary>
    /// connectionIsAvailable is cleared only by Start and makes both show methods display the
    /// network error dialog instead.
    /// </summary>
    private bool connectionIsAvailable = true, showAchievements = false;

    void OnDestroy()
    {
    }

    /// <summary>
    /// Loads icons one at a time: each LoadIcon callback calls back in for the next index. With 3
    /// achievements, icons 0, 1 and 2 load, then index 3 issues no call and the chain stops.
    /// </summary>
    private void AchievementPicLoader()
    {
        if (!showAchievements) return;   // do nothing if we are not showing achievements
        if (loadedAchievementPics < gaList.Count)
        {
            gaList[loadedAchievementPics].achievementDescription.LoadIcon(LoadAchievementPic);
        }
        loadedAchievementPics++;
    }
    private void LoadAchievementPic(bool success)
    {
        AchievementPicLoader();
    }

    /// <summary>
    /// Either connectivity check failing marks the adapter offline. Otherwise it logs in, stops if
    /// the user is null, and casts each loaded achievement to Achievement into gaList.
    /// </summary>
    private void Start()
    {
        if ((Application.internetReachability == NetworkReachability.NotReachable)
        || (Gree.NetworkErrorDialog.IsConnectedToInternet() == false))
        {
        NetworkErrorDialog.Show();
        Debug.Log("LOG: No connection available");
        connectionIsAvailable = false;
        }
        else
        {
        Debug.Log("LOG: Connection available");
        Authorizer.Login((User user) =>
        {
            Debug.Log("User " + (user != null ? user.userName + " login successfull." : "GREE login failed."));
            if (user == null)
            {
                return;
            }
            Achievement.LoadAchievements((IAchievement[] loadedAchievements) =>
                {
                // populate the list of achievements so that we have them stored and can update them
                foreach (IAchievement a in loadedAchievements)
                {
                    gaList.Add((Achievement)a);
                }
            }
            );//end LoadAchievements
        }
        );//end login
        }//end "if"
    }//end Start()

    private void LoadAchievements()
    {
    }

    /// <summary>
    /// Keeps this adapter alive across scene loads.
    /// </summary>
    protected override void OnCreate()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Location 3 selects levelNames[1]; the weight is floored to an integer score.
    /// </summary>
    public override void Post(Statistic.Result result)
    {
        Debug.Log("Attempting to report " + result.weight + " to " + result.location);
        Score score = new Score(levelNames[(int)result.location - 2],
            Mathf.FloorToInt(result.weight));
        score.ReportScore((bool success) => {
            Debug.Log(success ? "Report " + score.leaderboardID + " " + score.value + " succeeded" : "Report " + score.leaderboardID + " " + score.value + " failed");
            HighScoreSubmit(success);
        }
        );
    }

    public override void ShowLeaderboard()
    {
        if (!connectionIsAvailable)
        {
        NetworkErrorDialog.Show();
        return;
        }
        Hashtable param = new Hashtable();
        param.Add("KeyMode", "2"); // go to LEADERBOARD
        Dashboard.Launch(param);
        NotifyShowSuccess();
    }

    /// <summary>
    /// Looks up the SDK id and returns after the first match. An achievement already at 100
    /// notifies success without reporting. Otherwise it is set to 100 locally and restored if the
    /// report fails, so the cache matches the server. No match, e.g. before the achievement list
    /// has loaded, notifies failure.
    /// </summary>
    public override void AchievementUnlock(string id)
    {
        Debug.Log("Achievement id : " + id);
        Debug.Log("Attemp to unlock " + id + " as " + Constants.GetDataFromPairArray(Constants.current.ofAchivements,id));
        currentAchievementID = id;
        foreach (Achievement ga in gaList)
        {
            if (ga != null && ga.id != null && ga.id == Constants.GetDataFromPairArray(Constants.current.ofAchivements, id))
            {
                if (ga.percentCompleted == MAX_PROGRESS)
                {
                    NotifyUnclocked(id);
                    return;
                }
                double percent = ga.percentCompleted;
                ga.percentCompleted = MAX_PROGRESS;
                ga.ReportProgress((bool success) =>
                {
                    Debug.Log("Achievement " + id + " report " + (success ? "succeeded" : "failed"));
                    if (!success) ga.percentCompleted = percent;
                    AchievementUnlocked(success);
                }
                );
                return;
            }
        }
        NotifyUnlockFailed(id);
    }

    /// <summary>
    /// progress is a fraction scaled to a percent, e.g. 0.4 becomes 40; the result callback
    /// notifies with the unscaled fraction.
    /// </summary>
    public override void AchievementUpdate(string id, float progress)
    {
        Debug.Log("Attemp to update " + id + " as " + Constants.GetDataFromPairArray(Constants.current.ofAchivements, id));
        currentAchievementID = id;
        currentAchievementStatus = progress;
        foreach (Achievement ga in gaList)
        {
            if (ga.id == Constants.GetDataFromPairArray(Constants.current.ofAchivements, id))
            {
                ga.percentCompleted = progress * MAX_PROGRESS;
                ga.ReportProgress(AchievementUpdated);
                return;
            }
        }
        NotifyUpdateFailed(id, progress);
    }

    // Draw the achievements
    void OnGUI()
    {
        // Nothing is drawn unless showAchievements is true.
        if (!showAchievements) return;   // why draw when we aren't even showing achievements
        for (int i = 0; i < gaList.Count; i++)
        {
            // Column is i / numRows and row is i % numRows. With numRows 3, item 4 sits in column
            // 1 at x 90 - shift and row 1 at y 150, with its label 60 units below.
            GUI.Box(new Rect((30) + i / numRows * 60 - shift, 50 + i % numRows * 100, 60, 60), gaList[i].achievementDescription.image);
            GUI.Label(new Rect((30) + i / numRows * 60 - shift, 110 + i % numRows * 100, 60, 60), gaList[i].achievementDescription.title + " : " + Mathf.FloorToInt((float)gaList[i].percentCompleted));
        }
        // The Back button only hides the grid.
        if (GUI.Button(new Rect(10, 10, 50, 20), "Back"))
        {
            showAchievements = false;
        }
    }

    /// <summary>
    /// When offline it shows the network dialog and raises no notification.
    /// </summary>
    public override void ShowAchievements()
    {
        if (!connectionIsAvailable)
        {
        NetworkErrorDialog.Show();
        return;
        }
        Hashtable param = new Hashtable();
        param.Add("KeyMode", "4"); //go to ACHIEVEMENTS
        Dashboard.Launch(param);
        NotifyAchievementShowSuccess();
    }

    private float ConvertProgress(float progress)
    {
        return progress * MAX_PROGRESS;
    }

    private void LogInHandler(string userID)
    {
        Debug.Log("Login: " + userID);
    }

    /// <summary>
    /// Maps the SDK's boolean result to the post success or failure event.
    /// </summary>
    private void HighScoreSubmit(bool result)
    {
        if (result)
        {
            NotifyPosteSuccess();
        }
        else
        {
            NotifyPostFailed();
        }
    }

    /// <summary>
    /// Notifies with the id stored by AchievementUnlock when the report started.
    /// </summary>
    private void AchievementUnlocked(bool result)
    {
        if (result)
        {
            NotifyUnclocked(currentAchievementID);
        }
        else
        {
            NotifyUnlockFailed(currentAchievementID);
        }
    }

    /// <summary>
    /// Notifies with the id and 0..1 progress stored by AchievementUpdate.
    /// </summary>
    private void AchievementUpdated(bool result)
    {
        if (result)
        {
            NotifyUpdated(currentAchievementID, currentAchievementStatus);
        }
        else
        {
            NotifyUpdateFailed(currentAchievementID, currentAchievementStatus);
        }
    }
}
