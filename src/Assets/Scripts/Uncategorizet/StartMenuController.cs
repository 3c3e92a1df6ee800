/*
 * On Start, picks the menu paired with the current level parameter, hides every listed menu whose
 * name differs, and hands control to the selected one. With no match, every listed menu is hidden.
 */
using UnityEngine;

public class StartMenuController : MonoBehaviour
{
    [System.Serializable]
    public class Pair
    {
        public Level.Param param;
        public MenuController mc;
    }

    [SerializeField]
    public StartMenuController.Pair[] mcCase;
    public MenuController[] mcs;

    void Start()
    {
        MenuController selectedMc = null;
        foreach (StartMenuController.Pair p in mcCase)
        {
            // With several matching pairs, the last one wins.
            if (Level.current.param == p.param)
                selectedMc = p.mc;
        }
        foreach (MenuController mc in mcs)
        {
            // Compared by name, so any menu sharing the selected menu's name also stays visible.
            if (selectedMc == null || mc.name != selectedMc.name)
                mc.uilCurrent.show = false;
        }

        if (selectedMc != null)
            selectedMc.GetDelegateControl(selectedMc);
    }
}
