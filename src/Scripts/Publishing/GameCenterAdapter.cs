/*
 * Implements the Leaderboard operations on two paths. Score posting, achievement progress and the
 * two UI screens go straight through Unity's Social API, which reports success or failure to the
 * matching Notify helper. A second path works through GameCenterBinding and the static
 * GameCenterManager events. Auth or Execute sets the hasJob flag, stores a success/failure handler
 * pair in authHandlerSucceed/authHandlerFailed and subscribes them. The completion handlers then
 * clear hasJob, unsubscribe and raise the notification. The achievement handlers on that path read
 * currentAchievement and currentAchievementPercent, so those fields must be set before
 * authentication finishes.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterAdapter : Leaderboard
{
    /// <summary>
    /// Progress scale passed to Social.ReportProgress, where 100 means fully earned; the completion
    /// handlers also compare currentAchievementPercent to this value to choose an unlock or an
    /// update notification.
    /// </summary>
    public const float MAX_PROGRESS = 100f;
    public const float MIN_PROGRESS = 0f;
    /// <summary>
    /// Error texts passed to the failure handlers: UNAVAILABLE when the binding reports no service,
    /// BUSY when a job is already running.
    /// </summary>
    private const string UNAVAILABLE = "unavailable";
    private const string BUSY = "service busy";
    /// <summary>
    /// Set in OnCreate, either to an existing GameCenterManager in the scene or to one created on a
    /// new object.
    /// </summary>
    private GameCenterManager gameCenterManagerCache;
    private long score;
    private Type type;
    private string currentAchievement;
    private float currentAchievementPercent;
    /// <summary>
    /// Guards the binding path so one authentication job runs at a time; set by Auth/Execute and
    /// cleared by every completion handler.
    /// </summary>
    private bool HasJob;
    /// <summary>
    /// Delegates currently subscribed to the auth events; UnregisterPlayerAuth removes these exact
    /// values, so they must not be replaced while subscribed.
    /// </summary>
    private GameCenterManager.GameCenterEventHandler authHandlerSucceed;
    private GameCenterManager.GameCenterErrorEventHandler authHandlerFailed;

    /// <summary>
    /// Values start at 2 to match Statistic.Result.location; Post subtracts 2 to index levelNames,
    /// so deepwater (4) maps to levelNames[2], "deepwater".
    /// </summary>
    public enum Type
    {
        lagoon = 2,
        shallowwater = 3,
        deepwater = 4,
        icewater = 5,
        dino = 6,
        highscores = 7
    }

    /// <summary>
    /// Logs every change so the busy/idle transitions of the binding path can be followed in the
    /// log.
    /// </summary>
    public bool hasJob
    {
        get
        {
        return HasJob;
        }
        set
        {
        Debug.Log("hasJob was set to " + value);
        HasJob = value;
        }
    }

    /// <summary>
    /// Reads the itemSuffixes entry for the running app type; GetFullLeaderboardName appends it to
    /// a base name.
    /// </summary>
    private string leaderboardSuffix
    {
        get
        {
        return Constants.GetDataFromPairArray(Constants.current.itemSuffixes, RuntimeAppInfo.current.type);
        }
    }

    /// <summary>
    /// Reads the same itemSuffixes entry as leaderboardSuffix; GetFullAchievementName appends it.
    /// </summary>
    private string achievementSuffix
    {
        get
        {
        return Constants.GetDataFromPairArray(Constants.current.itemSuffixes, RuntimeAppInfo.current.type);
        }
    }

    /// <summary>
    /// When the app resumes (paused is false), authentication is requested again through Auth.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused == false)
        {
        Auth();
        }
    }

    /// <summary>
    /// Reuses a GameCenterManager already in the scene and creates one only if none exists, keeps
    /// this adapter alive across scene loads, then authenticates through Social.localUser and only
    /// logs the outcome.
    /// </summary>
    protected override void OnCreate()
    {
        if (gameCenterManagerCache == null)
        {
        gameCenterManagerCache = (GameCenterManager)FindObjectOfType(typeof(GameCenterManager));
        }
        if (gameCenterManagerCache == null)
        {
        gameCenterManagerCache = new GameObject("GameCenter").AddComponent<GameCenterManager>();
        }
        DontDestroyOnLoad(this);
        Social.localUser.Authenticate(delegate(bool success) { Debug.Log("Local user" + (success?" logged in": " failed to log in")); });
    }

    /// <summary>
    /// Starts binding authentication. Only the busy case leaves hasJob untouched. When the service
    /// is unavailable, OnPlayerAuthFailed clears hasJob at once. Otherwise hasJob stays set until
    /// GameCenterManager raises one of the auth events.
    /// </summary>
    public void Auth()
    {
        Debug.Log("GameCenterAdapter::Auth");
        if (hasJob == true)
        {
        OnPlayerAuthFailed(BUSY);
        return;
        }
        hasJob = true;
        if (GameCenterBinding.isGameCenterAvailable() == false)
        {
        OnPlayerAuthFailed(UNAVAILABLE);
        }
        else
        {
        // The handler fields must be filled before RegisterPlayerAuth, which subscribes whatever
        // the fields hold.
        authHandlerSucceed = new GameCenterManager.GameCenterEventHandler(OnPlayerAuth);
        authHandlerFailed = new GameCenterManager.GameCenterErrorEventHandler(OnPlayerAuthFailed);
        RegisterPlayerAuth();
        GameCenterBinding.authenticateLocalPlayer();
        }
    }

    /// <summary>
    /// The weight is floored to a whole score, e.g. 1234.8 becomes 1234. Location 3 selects
    /// levelNames[1], "shallowwater", as the leaderboard ID. This path does not touch hasJob.
    /// </summary>
    public override void Post(Statistic.Result result)
    {
        Debug.Log("GameCenterAdapter::Post");
        score = Mathf.FloorToInt(result.weight);
        type = (Type)result.location;
        Debug.Log("Reporting " + score + " " + levelNames[(int)result.location-2]);
        Social.ReportScore (score, levelNames[(int)result.location-2], success =>  {
                        Debug.Log(success ? "Score reported" : "Score report failed");
                        if (success) NotifyPosteSuccess(); else NotifyPostFailed();
                    });
    }

    /// <summary>
    /// Opens the platform leaderboard UI directly; no show notification is raised on this path.
    /// </summary>
    public override void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
        Debug.Log("GameCenterAdapter::ShowLeaderboard");
    }
    public void AchievmentUnlockCallback(bool b){}

    /// <summary>
    /// Stores the id and the full percent first, so the binding completion handlers would treat it
    /// as an unlock; the Social callback itself reports with the id captured in the closure.
    /// </summary>
    public override void AchievementUnlock(string id)
    {
        currentAchievement = id;
        currentAchievementPercent = MAX_PROGRESS;
        Social.ReportProgress(id, MAX_PROGRESS, success => {
            Debug.Log("Achievment " + id + (success ? " reported successfully" : " failed to be reported"));
            if (success) NotifyUnclocked(id); else NotifyUnlockFailed(id);
        }
        );
        Debug.Log("GameCenterAdapter::AchievmentUnlock");
    }

    /// <summary>
    /// progress is a fraction scaled by 100, e.g. 0.25 is reported as 25. The Social callback
    /// notifies with the original fraction, while the binding handlers use the scaled
    /// currentAchievementPercent. A progress of 1 gives 100 and counts as an unlock there.
    /// </summary>
    public override void AchievementUpdate(string id, float progress)
    {
        currentAchievement = id;
        currentAchievementPercent = ConvertProgress(progress);
        Social.ReportProgress(id, currentAchievementPercent, success => {
            Debug.Log("Achievment " + id + " with progress " + progress + (success ? " reported successfully" : " failed to be reported"));
            if (success) NotifyUpdated(id, progress); else NotifyUpdateFailed(id, progress);
        }
        );
    }

    /// <summary>
    /// Opens the platform achievements UI; no notification is raised here.
    /// </summary>
    public override void ShowAchievements()
    {
    Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Runs onSucceed at once when the player is already authenticated. Otherwise it subscribes the
    /// pair to the auth events and waits. In both success cases hasJob stays set until the handler
    /// clears it.
    /// </summary>
    private void Execute(GameCenterManager.GameCenterEventHandler onSucceed, GameCenterManager.GameCenterErrorEventHandler onFailed)
    {
        Debug.Log("GameCenterAdapter::Execute");
        if (hasJob == true)
        {
        onFailed(BUSY);
        return;
        }
        hasJob = true;
        if (GameCenterBinding.isGameCenterAvailable() == false)
        {
        onFailed(UNAVAILABLE);
        }
        else if (GameCenterBinding.isPlayerAuthenticated() == true)
        {
        onSucceed();
        }
        else
        {
        authHandlerSucceed = onSucceed;
        authHandlerFailed = onFailed;
        RegisterPlayerAuth();
        GameCenterBinding.authenticateLocalPlayer();
        }
    }

    /// <summary>
    /// Turns a 0..1 fraction into the 0..100 scale, e.g. 0.4 gives 40.
    /// </summary>
    private float ConvertProgress(float progress)
    {
        return progress * MAX_PROGRESS;
    }

    /// <summary>
    /// For example "highscores" plus the current app suffix gives the category used by the
    /// show-leaderboard handler.
    /// </summary>
    private string GetFullLeaderboardName(string leaderboardName)
    {
        return leaderboardName + leaderboardSuffix;
    }

    private string GetFullAchievementName(string achievementName)
    {
        return achievementName + achievementSuffix;
    }

    /// <summary>
    /// The events are static on GameCenterManager, so a subscription stays until
    /// UnregisterPlayerAuth removes the same delegates.
    /// </summary>
    private void RegisterPlayerAuth()
    {
        GameCenterManager.playerAuthenticated += authHandlerSucceed;
        GameCenterManager.playerFailedToAuthenticate += authHandlerFailed;
    }

    private void UnregisterPlayerAuth()
    {
        GameCenterManager.playerAuthenticated -= authHandlerSucceed;
        GameCenterManager.playerFailedToAuthenticate -= authHandlerFailed;
    }

    /// <summary>
    /// Default success handler from Auth: just clears the busy flag and detaches.
    /// </summary>
    private void OnPlayerAuth()
    {
        hasJob = false;
        UnregisterPlayerAuth();
    }

    private void OnPlayerAuthFailed(string error)
    {
        Debug.Log(error);
        hasJob = false;
        UnregisterPlayerAuth();
    }

    /// <summary>
    /// Shows the all-time board for the suffixed highscores category, then releases the job and
    /// notifies.
    /// </summary>
    private void OnPlayerAuthForShowLeaderboardsSuccess()
    {
        Debug.Log("GameCenterAdapter::OnPlayerAuthForShowLeaderboardsSuccess");
        GameCenterBinding.showLeaderboardWithTimeScopeAndCategory(GameCenterLeaderboardTimeScope.AllTime, GetFullLeaderboardName(Type.highscores.ToString()));
        hasJob = false;
        UnregisterPlayerAuth();
        NotifyShowSuccess();
    }

    private void OnPlayerAuthForShowLeaderboardsFail(string error)
    {
        Debug.Log(error);
        hasJob = false;
        UnregisterPlayerAuth();
        NotifyShowFailed();
    }

    /// <summary>
    /// Routes the binding's score-report results to OnPostScoreSuccess and OnPostScoreFailed.
    /// </summary>
    private void RegisterPostScore()
    {
        GameCenterManager.reportScoreFailed += OnPostScoreFailed;
        GameCenterManager.reportScoreFinished += OnPostScoreSuccess;
    }

    private void UnregistePostScore()
    {
        GameCenterManager.reportScoreFailed -= OnPostScoreFailed;
        GameCenterManager.reportScoreFinished -= OnPostScoreSuccess;
    }
    /// <summary>
    /// Only swaps the auth subscriptions for the score-report ones; hasJob stays set until a report
    /// event arrives.
    /// </summary>
    private void OnPlayerAuthForPostScoreSuccess()
    {
        Debug.Log("GameCenterAdapter::OnPlayerAuthForPostScoreSuccess");
        UnregisterPlayerAuth();
        RegisterPostScore();
    }

    private void OnPlayerAuthForPostScoreFailed(string error)
    {
        Debug.Log("GameCenterAdapter::OnPlayerAuthForPostScoreFailed");
        Debug.Log(error);
        hasJob = false;
        UnregisterPlayerAuth();
        NotifyPostFailed();
    }

    private void OnPostScoreSuccess(string message)
    {
        Debug.Log("GameCenterAdapter::OnPostScoreSuccess");
        Debug.Log(message);
        hasJob = false;
        UnregistePostScore();
        NotifyPosteSuccess();
    }

    private void OnPostScoreFailed(string error)
    {
        Debug.Log(error);
        hasJob = false;
        UnregistePostScore();
        NotifyPostFailed();
    }

    /// <summary>
    /// Success goes to OnAchievementReported and the failure side is wired to
    /// resetAchievementsFailed.
    /// </summary>
    private void RegisterAchivementsReport()
    {
        GameCenterManager.reportAchievementFinished += OnAchievementReported;
        GameCenterManager.resetAchievementsFailed += OnAchivementFailed;
    }

    private void UnregisterAchivementsReport()
    {
        GameCenterManager.reportAchievementFinished -= OnAchievementReported;
        GameCenterManager.resetAchievementsFailed -= OnAchivementFailed;
    }

    /// <summary>
    /// Reports the id and percent stored earlier by AchievementUnlock or AchievementUpdate, with
    /// the report events subscribed before the call.
    /// </summary>
    private void OnPlayerAuthForReportAchievement()
    {
        UnregisterPlayerAuth();
        RegisterAchivementsReport();
        GameCenterBinding.reportAchievement(currentAchievement, currentAchievementPercent);
    }

    private void OnPlayerAuthForReportAchievementFailed(string error)
    {
        UnregisterPlayerAuth();
        Debug.Log(error);
        hasJob = false;
        // A stored percent of exactly 100 means this was an unlock request; anything else was an
        // update.
        if (currentAchievementPercent == MAX_PROGRESS)
        {
        NotifyUnlockFailed(currentAchievement);
        }
        else
        {
        NotifyUpdateFailed(currentAchievement, currentAchievementPercent);
        }
    }

    /// <summary>
    /// Notifies with the stored id and scaled percent rather than the id passed in by the event.
    /// </summary>
    private void OnAchievementReported(string id)
    {
        hasJob = false;
        UnregisterAchivementsReport();
        if (currentAchievementPercent == MAX_PROGRESS)
        {
        NotifyUnclocked(currentAchievement);
        }
        else
        {
        NotifyUpdated(currentAchievement, currentAchievementPercent);
        }
    }

    private void OnAchivementFailed(string error)
    {
        Debug.Log(error);
        hasJob = false;
        UnregisterAchivementsReport();
        if (currentAchievementPercent == MAX_PROGRESS)
        {
        NotifyUnlockFailed(currentAchievement);
        }
        else
        {
        NotifyUpdateFailed(currentAchievement, currentAchievementPercent);
        }
    }

    /// <summary>
    /// Opens the binding's achievement screen, then releases the job; success is reported through
    /// the leaderboard show event.
    /// </summary>
    private void OnPlayerAuthForShowAchievementsSuccess()
    {
        Debug.Log("GameCenterAdapter::OnPlayerAuthForShowAchievementsSuccess");
        GameCenterBinding.showAchievements();
        hasJob = false;
        UnregisterPlayerAuth();
        NotifyShowSuccess();
    }

    private void OnPlayerAuthForShowAchievementsFail(string error)
    {
        Debug.Log("GameCenterAdapter::OnPlayerAuthForShowAchievementsFail");
        Debug.Log(error);
        hasJob = false;
        UnregisterPlayerAuth();
        NotifyShowFailed();
    }
}
