/*
 * Menu screen holding an Ok button and wait, success and fail texts; its register hooks are empty,
 * so it attaches no button handlers.
 */
using UnityEngine;

public class HighScoresController : MenuController {
    public UIButton uibOk;
    public UIView uivWait;
    public UIView uivOk;
    public UITextView uitvText;
    public string wait;
    public string success;
    public string fail;
    public MenuController mcNext;

    private Timer timer;
    protected override void RegisterButtons() {
    }

    protected override void UnRegisterButtons() {
    }
}
