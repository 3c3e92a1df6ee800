/*
 * Displays tutorial steps in the HUD with Back, Next and Skip buttons. The tutorial's Started
 * event activates the element, and NewTask fills in the task text and updates the buttons.
 * Finished deactivates the element and hands control to the inventory menu. Button clicks change
 * the tutorial's task index.
 */
using UnityEngine;

public class TutorialElement : HUDElementController {
    public Tutorial tutorial;
    public UITextView uitvText;
    public UIButton uibNext;
    public UIButton uibSkip;
    public UIButton uibBack;
    public MenuController mcInventory;
    public float nextStateDelay = 0.2f;
    #region propertys
    public override bool show {
        get {
            return base.show;
        }
        set {
            base.show = value;
            CheckButtons(value);
        }
    }
    #endregion

    #region MONOBEHAVIOUR_FUNCTIONS
    // Awake is called when the script instance is being loaded.
    void Awake() {
        tutorial.Started += OnStart;
        tutorial.Finished += OnTutorialEnded;
        tutorial.NewTask += OnStateDone;
    }

    // Use this for initialization
    void Start() {
        show = false;
    }
    #endregion

    public override void Register() {
        uibBack.onClicked += OnButtonClicked;
        uibNext.onClicked += OnButtonClicked;
        uibSkip.onClicked += OnButtonClicked;
    }

    public override void UnRegister() {
        uibBack.onClicked -= OnButtonClicked;
        uibNext.onClicked -= OnButtonClicked;
        uibSkip.onClicked -= OnButtonClicked;
    }

    #region EVENT_HANDLERS
    private void OnButtonClicked(UIButton b) {
        SoundManager.playOnce(SoundManager.Clip.Click);
        // Handlers come off before the click is handled, and each matched branch registers them
        // again before changing the index.
        UnRegister();
        // Buttons are told apart by GameObject name, so the three must have distinct names.
        if (b.name == uibBack.name) {
            PreviousSate();
        } else if (b.name == uibNext.name) {
            NextState();
        } else if (b.name == uibSkip.name) {
            Skip();
        } 
    }

    private void NextState() {
        Register();
        ++tutorial.taskIndexValue;
    }

    private void PreviousSate() {
        Register();
        --tutorial.taskIndexValue;
    }

    private void Skip() {
        Register();
        // Setting the index to the task count, one past the last task, is how Skip jumps to the
        // end.
        tutorial.taskIndexValue = tutorial.task.Length;
    }

    private void OnStart(Tutorial t) {
        activeMe(this);
    }

    private void OnStateDone(Tutorial t) {
        uitvText.text = t.currentTask.description;
        CheckButtons(show);
    }

    private void OnTutorialEnded(Tutorial t) {
        deactiveMe(this);
        if (HUDController.current != null) {
            HUDController.current.DelegateControlTo(mcInventory);
        }
    }
    #endregion

    #region CLASS_FUNCTIONS
    private void CheckButtons(bool show) {
        // Back shows only strictly between the first and last task, while Next and Skip show on
        // every task but the last. With 5 tasks, index 0 shows Next and Skip, indexes 1 to 3 show
        // all three, and index 4 shows none. All are hidden while the element is hidden.
        uibBack.show = (tutorial.taskIndexValue != 0 &&
            tutorial.taskIndexValue < tutorial.task.Length - 1 &&
            show);
        uibNext.show = uibSkip.show = (tutorial.taskIndexValue < tutorial.task.Length - 1 && show);
    }
    #endregion
}
