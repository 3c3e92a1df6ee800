/*
 * Shows the current task's objectives and outcome, driven by Task events subscribed in Awake. A
 * new task fills in the text and builds one inactive item per objective fish type from a template.
 * When the task fails or completes, the outcome is stored and the items are destroyed; on the next
 * registration, Ok is hidden and the completed or failed view is shown instead. Ok resumes a
 * paused task, and every click returns control to mcParent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectiveController : MenuController
{
  public UIButton uibBack;
  public UIButton uibOk;
  public UITextView uitvText;
  public UIView uivCompleted;
  public UIView uivFailed;
  public UITextView uitvReward;
  public UITextView uitvTaskLevel;
  
  public ObjectivesItem objectivesItemTemp;  
  public UIDictionary uidFish;
  
  public Vector3[] positions;
  
  public Task task;
  public string taskFormaterObjectives;
  public string taskFormatedDifficulty;
  public string taskFormatedReward;
  public string taskFormatedItem;
  public string taskFormatedAttememps;
  
  private List<ObjectivesItem> list;
  private bool showButtons;
  private bool completed;
  
  void Awake ()
  {
    task.NewTask += OnNewTask;
    task.Failed += OnTaskFailed;
    // Failed and Completed each run their own handler first and ONTaskFinished second, because
    // delegates run in subscription order.
    task.Failed += ONTaskFinished;
    task.Completed += OnTaskCompleted;
    task.Completed += ONTaskFinished;
    list = new List<ObjectivesItem>();
    showButtons = true;
  }
  
  protected override void UnRegisterButtons ()
  {
    uibBack.onClicked -= OnButtonClicked;
    uibOk.onClicked -= OnButtonClicked;
  }
  
  protected override void RegisterButtons ()
  {
    uibBack.onClicked += OnButtonClicked;
    uibOk.onClicked += OnButtonClicked;
    
    // While a task is running only Ok shows; after it ends Ok hides and exactly one of the failed
    // and completed views appears.
    uibOk.show = showButtons;
    uivFailed.show = !completed && !showButtons;
    uivCompleted.show = completed && !showButtons;
  }
  
  protected void OnButtonClicked (UIButton b)
  {
    SoundManager.playOnce(SoundManager.Clip.Click);
    if (task.hasTask)
    {
      if (b.GetInstanceID() == uibOk.GetInstanceID())
      {
        task.pauseTask = false;
      }
      else if (task.pauseTask)
      {
        task.pauseTask = true;
      }
    }
    DelegateControl(mcParent);
  }
  
  private void OnNewTask(Task t)
  {
    SortedList<Fish.Type, int> purpose = task.purpose;
   
    if (uitvTaskLevel != null)
      uitvTaskLevel.text = string.Format(Localization.current.Translate(taskFormatedDifficulty), task.taskIndexValue,5);
    
    uitvText.text = string.Format(Localization.current.Translate(taskFormaterObjectives),
                                  PurposeToString(purpose),
                                  task.timeLimit,
                                  string.Empty,
                                  task.reward);
    uivFailed.show = uivCompleted.show = false;
    // SortedList keys come in sorted order, so the items are placed in the same order
    // PurposeToString lists them; positions needs at least purpose.Count entries.
    IList<Fish.Type> keyList = purpose.Keys;
    for(int i = 0; i < purpose.Count; i ++)
    {
      ObjectivesItem tmpObject = (ObjectivesItem)objectivesItemTemp.Copy ();
      tmpObject.transform.rotation = transform.rotation;
      tmpObject.transform.parent = this.transform;
      tmpObject.transform.localPosition = positions[i];
      tmpObject.uitvCount.text = string.Format (Localization.current.Translate (objectivesItemTemp.itemCount), purpose[keyList[i]]);
      tmpObject.type = keyList[i];
      // The fish icon is looked up in uidFish by the enum name of the type, then reparented under
      // the item with zero local position and rotation.
      tmpObject.fishUIInfo = (FishUIInfo) uidFish.GetElement(keyList[i].ToString ());
      tmpObject.fishUIInfo.transform.parent = tmpObject.transform;
      tmpObject.fishUIInfo.transform.localPosition = Vector3.zero;
      tmpObject.fishUIInfo.transform.localEulerAngles = Vector3.zero;
      tmpObject.gameObject.SetActiveRecursively(false);
      list.Add (tmpObject);
      uilCurrent.AddElement (tmpObject);
    }
    showButtons = true;
  }
  
  private void OnTaskFailed (Task t)
  {
    completed = false;
  }
  
  private void OnTaskCompleted (Task t)
  {
    completed = true;
    // The third value is the sum; for example, a reward of 100 and a bonus of 20 show 100, 20 and
    // 120.
    uitvReward.text = string.Format(Localization.current.Translate(taskFormatedReward),
                                    task.reward, task.bonus, task.reward + task.bonus);
  }
  
  private void ONTaskFinished (Task t)
  {
    // Hiding the buttons and clearing the list lets the next OnNewTask start from an empty set of
    // items.
    showButtons = false;
    uitvText.text = string.Empty;
    foreach (ObjectivesItem item in list)
    {
      Destroy(item.gameObject);
    }
    list.Clear();
  }
  
  private string PurposeToString(SortedList<Fish.Type, int> purpose)
  {
    // Concatenates one formatted entry per objective; an empty purpose gives an empty string.
    string result = string.Empty;
    foreach (Fish.Type key in purpose.Keys)
    {
      result += string.Format(Localization.current.Translate(taskFormatedItem),purpose[key],
                       Localization.current.Translate(key.ToString()));
    }
    return result;
  }
}
