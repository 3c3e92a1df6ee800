/*
 * Adapts the FacebookAndroid plugin to the Facebook base. OnCreate builds the plugin object,
 * subscribes to its login results and reads the app id. Post stores the fields, then posts at once
 * if an earlier login succeeded; otherwise it logs in first. The real post happens in the
 * login-success callback, which reads the stored fields, so postParam is state shared between Post
 * and that callback. A failed login, whether reported by the plugin or by Login returning false,
 * clears the login flag and raises onFailed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacebookAndroidAdapter : Facebook
{
    public FacebookAndroidAdapter()
    {
        var fPseudonyms = new Dictionary<string, string>();
        // Maps each base field name to the plugin's field name. Post keys outside this map throw
        // KeyNotFoundException.
        fPseudonyms.Add(MethodField.message.ToString(), FacebookAndroid.MethodField.message.ToString());
        fPseudonyms.Add(MethodField.picture.ToString(), FacebookAndroid.MethodField.picture.ToString());
        fPseudonyms.Add(MethodField.link.ToString(), FacebookAndroid.MethodField.link.ToString());
        fPseudonyms.Add(MethodField.name.ToString(), FacebookAndroid.MethodField.name.ToString());
        fPseudonyms.Add(MethodField.caption.ToString(), FacebookAndroid.MethodField.caption.ToString());
        fPseudonyms.Add(MethodField.description.ToString(), FacebookAndroid.MethodField.description.ToString());
        pseudonyms = fPseudonyms;

        // Permissions requested on each login attempt.
        permissions = new string[]{
            FacebookAndroid.WritePermission.publish_actions.ToString(),
            FacebookAndroid.UserReadPermission.user_friends.ToString(),
            FacebookAndroid.WritePermission.manage_friendlists.ToString()
        };

    }

    private Dictionary<string, string> pseudonyms;
    private string[] permissions;

    private FacebookAndroid facebook;
    private bool logined = false;
    private string appID;
    private Dictionary<string, string> postParam;

    void OnDestroy()
    {
        if (facebook != null)
            Destroy(facebook.gameObject);
    }

    protected override void OnCreate()
    {
        facebook = new GameObject("FacebookAndroid").AddComponent<FacebookAndroid>();
        Register(facebook);
        appID = Constants.current.facebookAndroidAppID;
    }

    private void Register(FacebookAndroid fb)
    {
        fb.onLoginFailed += OnLoginFailed;
        fb.onLoginSuccess += OnLoginSuccess;
    }

    public override void Post(Dictionary<string, string> param)
    {
        // Must be stored before login, since the success callback posts these fields.
        postParam = param;
        if (logined)
            OnLoginSuccess(facebook);
        else
            if (!facebook.Login(appID, permissions))
                OnLoginFailed(facebook);
    }

    private void OnLoginFailed(FacebookAndroid fb)
    {
        logined = false;
        NotifyFailed();
    }

    private void OnLoginSuccess(FacebookAndroid fb)
    {
        var fbParams = new Dictionary<string, string>();
        // Marked before posting, so the next Post skips login even if this post fails.
        logined = true;
        foreach (var p in postParam)
        {
            fbParams.Add(pseudonyms[p.Key.ToString()], p.Value);
        }
        // The post result is reported on its own, apart from the login result.
        if (facebook.Post(fbParams))
            NotifyPosted();
        else
            NotifyFailed();
    }
}
