/*
 * Shows the current task on the HUD. Awake subscribes to the task's events. The handlers record a
 * TaskState, rebuild the localized description and reapply show, whose setter activates the whole
 * object and then hides the subviews the state does not use. A new task starts a timer that steps
 * the message indicator through its states. Completion, failure or a message-button click hands
 * control to mcObjective, and deactiveMe removes the event subscriptions.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TaskElement : HUDElementController {
    public Task task;
    public UITextView uitvTaskDescriptrion;
    public UIButton uibMessage;
    public UIIndicator uiiMessage;
    public MenuController mcObjective;
    public string messageFormatedText;
    public string messageFormatedItem;
    public string messageFormatedAttempts;
    /// <summary>
    /// Indicator state count read in Awake, used as the modulus when cycling states.
    /// </summary>
    private int messageStatesCount;
    private const float DELAY = 0.5f;
    public enum TaskState {
        NewTask, 
        InProgress,
        Paused,
        No
    }
    private TaskState taskState = TaskState.No;
    /// <summary>
    /// Starts at 1, so with three states the first timer expiry selects state 2.
    /// </summary>
    private int messageState = 1;
    private Timer timer;
    #region propertys
    public override bool show {
        get {
            return gameObject.active;
        }
        set {
            if (timer != null) {
                // Pauses the indicator timer while hidden and resumes it when shown.
                timer.Pause(!value);
            }
            // Recursive activation switches on every child, so the switch below has to hide the
            // subviews the current state does not use.
            gameObject.SetActiveRecursively(value);
            if (value) {
                switch (taskState) {
                    case TaskState.NewTask:
                        uitvTaskDescriptrion.show = false;
                        if (timer != null) {
                            timer.Pause(!value);
                        }
                        break;
                    case TaskState.InProgress:
                        uiiMessage.show = false;
                        break;
                    case TaskState.Paused:
                        // A paused task pins the indicator to state 1 and hides the description.
                        uiiMessage.ChangeState(1);
                        uitvTaskDescriptrion.show = false;
                        break;
                    case TaskState.No:
                        uitvTaskDescriptrion.show = false;
                        uibMessage.show = false;
                        break;
                }
            }
        }
    }
    #endregion

    #region MONOBEHAVIOUR_FUNCTIONS
    // Awake is called when the script instance is being loaded.
    void Awake() {
        task.NewTask += OnNewTask;
        task.Paused += OnTaskPaused;
        task.Updated += OnTaskUpdated;
        task.Completed += OnTaskEnded;
        // Handlers run in subscription order, so completion and failure first set the state to No
        // and refresh visibility, then hand control to the objective menu.
        task.Completed += OnTaskCompleted;
        task.Failed += OnTaskEnded;
        task.Failed += OnTaskFaild;
        // Cached in Awake, so the indicator's states must already be set up by then.
        messageStatesCount = uiiMessage.states.Count;
    }


    #endregion
    public override void Register() {
        task.gameObject.active = true;
        uibMessage.onClicked += OnButtonClicked;
        if (HUDController.current != null) {
            // Reapplies show with the HUD's own active flag, so the subviews match the current
            // state.
            show = HUDController.current.gameObject.active;
        }
    }
    public override void UnRegister() {
        task.gameObject.active = false;
        uibMessage.onClicked -= OnButtonClicked;
        if (HUDController.current != null) {
            show = HUDController.current.gameObject.active;
        }
    }
    #region EVENT_HANDLERS
    private void OnNewTask(Task t) {
        taskState = TaskState.NewTask;
        uitvTaskDescriptrion.text = UpdateTexts();
        if (HUDController.current != null) {
            show = HUDController.current.gameObject.active;
        }
        // Stops any earlier timer so that only one timer drives the indicator.
        if (timer != null) {
            timer.Stop();
        }
        timer = Timer.Create<DummyTimer>(gameObject);
        timer.SetTime(1);
        timer.OnTimeIsUp += OnTimerIsUp;
    }

    private void OnTaskEnded(Task t) {
        taskState = TaskState.No;
        if (HUDController.current != null) {
            show = HUDController.current.gameObject.active;
        }
    }

    private void OnTaskFaild(Task t) {
        DelegateControlToObjectivaes();
    }

    private void OnTaskCompleted(Task t) {
        DelegateControlToObjectivaes();
    }

    private void OnTaskUpdated(Task t) {
        uitvTaskDescriptrion.text = UpdateTexts();
    }

    private void OnTaskPaused(bool pause) {
        taskState = pause ? TaskState.Paused : TaskState.InProgress;
        if (HUDController.current != null) {
            show = HUDController.current.gameObject.active;
        }
    }

    private void OnButtonClicked(UIButton b) {
        // Matches by name, so any button sharing uibMessage's name also opens the objectives.
        if(b.name == uibMessage.name) {
            DelegateControlToObjectivaes();
        }
    }

    private void DelegateControlToObjectivaes() {
        if (HUDController.current != null) {
            HUDController.current.DelegateControlTo(mcObjective);
        }
    }

    private void OnTimerIsUp(Timer t) {
        // Pre-increments before the modulus: with three states, messageState goes 2, 3, 4, giving
        // states 2, 0, 1.
        uiiMessage.ChangeState(++messageState % messageStatesCount);
    }
    #endregion

    #region OVERRIDED_METHODS
    public override void deactiveMe(HUDElementController element) {
        // Removes the Awake subscriptions, so task events no longer update this element once it is
        // deactivated.
        base.deactiveMe(element);
        task.NewTask -= OnNewTask;
        task.Paused -= OnTaskPaused;
        task.Updated -= OnTaskUpdated;
        task.Completed -= OnTaskEnded;
        task.Completed -= OnTaskCompleted;
        task.Failed -= OnTaskEnded;
        task.Failed -= OnTaskFaild;
    }
    #endregion
    #region CLASS_FUNCTIONS
    private string UpdateTexts() {
        // The translated format gets the remaining-fish list as {0} and the task's time limit as
        // {1}.
        return String.Format(Localization.current.Translate(messageFormatedText), 
            ProgressToString(task.purpose, task.progress),
            task.timeLimit);
    }

    private string ProgressToString(SortedList<Fish.Type, int> purpose, SortedList<Fish.Type, int> progress) {
        string result = string.Empty;
        foreach (Fish.Type type in purpose.Keys) {
            // Only types still outstanding are listed: purpose 5 with progress 2 adds an item with
            // 3. Every purpose key must also be in progress, or the indexer throws.
            if (purpose[type] - progress[type] > 0)
                result += String.Format(Localization.current.Translate(messageFormatedItem),
                    Localization.current.Translate(type.ToString()),
                    purpose[type] - progress[type]);
        }
        return result;
    }
    #endregion
}
