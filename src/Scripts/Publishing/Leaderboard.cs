/*
 * Abstract base for every score and achievement backend. It declares the operations a backend
 * implements and the events callers subscribe to for each outcome. Subclasses finish each
 * operation by calling one of the protected Notify helpers, which raise the matching event with
 * this instance as sender.
 */
using System;
using UnityEngine;

public abstract class Leaderboard : CreatableSingleton
{
    /// <summary>
    /// Order matches locations 2 through 7, so subclasses read levelNames[location - 2], e.g.
    /// location 7 gives "highscores".
    /// </summary>
    public string[] levelNames =
    {"lagoon",
        "shallowwater",
        "deepwater",
        "icewater",
        "dino",
        "highscores"
    };
    /// <summary>
    /// Implementations take the score from result.weight and the board from result.location.
    /// </summary>
    public abstract void Post(Statistic.Result result);

    public abstract void ShowLeaderboard();

    public abstract void AchievementUpdate(string id, float progress);

    public abstract void AchievementUnlock(string id);

    public abstract void ShowAchievements();

    /// <summary>
    /// Each event below is raised only by its Notify helper; the leaderboard and achievement
    /// screens have separate show events.
    /// </summary>
    public event Action<Leaderboard> onPosteSuccess;

    public event Action<Leaderboard> onPostFailed;

    public event Action<Leaderboard> onLeaderboardsShowFailed;

    public event Action<Leaderboard> onLeaderboardsShowSuccess;

    public event Action<Leaderboard, string> onUnlocked;

    public event Action<Leaderboard, string> onUnlockFailed;

    public event Action<Leaderboard, string, float> onUpdated;

    public event Action<Leaderboard, string, float> onUpdateFailed;

    public event Action<Leaderboard> onAchievementShowFailed;

    public event Action<Leaderboard> onAchievementShowSuccess;

    /// <summary>
    /// C# lets only the declaring class raise an event, so subclasses go through these protected
    /// helpers; each checks for null so it does nothing when no one is subscribed.
    /// </summary>
    protected void NotifyPostFailed()
    {
    if (onPostFailed != null)
    {
        onPostFailed(this);
    }
    }

    protected void NotifyPosteSuccess()
    {
    if (onPosteSuccess != null)
    {
        onPosteSuccess(this);
    }
    }

    protected void NotifyShowFailed()
    {
    if (onLeaderboardsShowFailed != null)
    {
        onLeaderboardsShowFailed(this);
    }
    }

    protected void NotifyShowSuccess()
    {
    if (onLeaderboardsShowSuccess != null)
    {
        onLeaderboardsShowSuccess(this);
    }
    }

    /// <summary>
    /// Passes the caller's achievement id unchanged to onUnlocked.
    /// </summary>
    protected void NotifyUnclocked(string id)
    {
    if (onUnlocked != null)
    {
        onUnlocked(this, id);
    }
    }

    /// <summary>
    /// progress is forwarded as the backend gives it, which can be a 0..1 fraction or a 0..100
    /// percent.
    /// </summary>
    protected void NotifyUpdated(string id, float progress)
    {
    if (onUpdated != null)
    {
        onUpdated(this, id, progress);
    }
    }

    protected void NotifyUnlockFailed(string id)
    {
    if (onUnlockFailed != null)
    {
        onUnlockFailed(this, id);
    }
    }

    protected void NotifyUpdateFailed(string id, float progress)
    {
    if (onUpdateFailed != null)
    {
        onUpdateFailed(this, id, progress);
    }
    }

    protected void NotifyAchievementShowFailed()
    {
    if (onAchievementShowFailed != null)
    {
        onAchievementShowFailed(this);
    }
    }

    protected void NotifyAchievementShowSuccess()
    {
    if (onAchievementShowSuccess != null)
    {
        onAchievementShowSuccess(this);
    }
    }
}
