/*
 * Posts to Facebook on iOS through a new FacebookIOS object per call, with its callbacks wired,
 * connected with the app ID read in OnCreate. Cancel or failure reports failure, success reports
 * posted, and the object is then closed.
 */
using UnityEngine;
using System.Collections.Generic;


public class FacebookIOSAdapter : Facebook {
    private string appID;

    protected override void OnCreate()
    {
        appID = Constants.current.facebookIOSAppID;
    }

    public override void Post(Dictionary<string, string> param)
    {
        FacebookIOS fb = FacebookIOS.Create();
        Register(fb);
        fb.Connect(appID);
        // All six keys must be present, or the dictionary indexer throws after Connect has already
        // run.
        fb.Post(
            param[MethodField.message.ToString()],
            param[MethodField.name.ToString()],
            param[MethodField.link.ToString()],
            param[MethodField.picture.ToString()],
            param[MethodField.caption.ToString()],
            param[MethodField.description.ToString()]);
    }

    private void Register(FacebookIOS fb)
    {
        fb.onCanceled = OnFailed;
        fb.onFailed = OnFailed;
        fb.onPosted = OnSuccess;
    }

    private void OnFailed(FacebookIOS fb)
    {
        NotifyFailed();
        fb.Close();
    }

    private void OnSuccess(FacebookIOS fb)
    {
        NotifyPosted();
        fb.Close();
    }
}
