/*
 * Keeps the player's currency balance in a persistent singleton, caching it in fishBucks and
 * storing it as a string in PlayerPrefs under Constants.BURSE. Spending and adding both reload the
 * saved value whenever the cache is 0, keep it within Constants.current.burseSize, and save after
 * each change, so the balance survives restarts and scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class Burse : MonoBehaviour {

    private static Burse burse;

    public enum FishBucks {
        fsmallpack = 5,
        fusualpack = 12,
        fbigpack = 20,
    }

    [SerializeField]
    private int fishBucks;

    /// <summary>
    /// Finds an existing Burse in the loaded scenes or creates a new GameObject carrying one, and
    /// caches it until OnDestroy clears the reference.
    /// </summary>
    public static Burse current {
        get {
            if(burse == null) {
                burse = FindObjectOfType(typeof(Burse)) as Burse;
            }

            if(burse == null) {
                burse	= new GameObject("Bursue").AddComponent<Burse>();
            }
            
            return burse;
        }
    }

    private void Awake() {
        DontDestroyOnLoad(this);
    }

    private void OnDestroy() {
        burse	= null;
    }
    
    public static IList<FishBucks> GetFishBucks () {
        List<FishBucks>	items	=	new List<FishBucks>();
        items.Add(FishBucks.fsmallpack);
        items.Add(FishBucks.fusualpack);
        items.Add(FishBucks.fbigpack);
        return items;
    }

    /// <summary>
    /// Returns false and leaves the balance untouched when it is too small. For example, with 12
    /// stored, a request of 20 fails, while a request of 5 leaves 7, which is saved.
    /// </summary>
    public bool GetSomeMoney(int money) {
        if (fishBucks == 0)
            fishBucks = load();
        if (fishBucks < money)
            return false;

        fishBucks -= money; 
        save(fishBucks);
        return true;


    }

    public int ShowMoney() {
        if (fishBucks == 0)
            return load();
        return fishBucks;       
    }

    public void AddSomeMoney(int money) {
        if (fishBucks == 0)
            fishBucks = load();
        
        // With the default range of 0 to 99999, a balance of 99990 plus 20 is stored as 99999.
        fishBucks = Mathf.Clamp(fishBucks+money, Mathf.FloorToInt(Constants.current.burseSize.x), Mathf.FloorToInt(Constants.current.burseSize.y));
          


        save(fishBucks);    
    }    

    private void save(int fishBucks) {
        PlayerPrefs.SetString(Constants.BURSE, fishBucks.ToString());
    }

    private int load() {
        if (PlayerPrefs.HasKey(Constants.BURSE)) {
            fishBucks = Mathf.Clamp(int.Parse(PlayerPrefs.GetString(Constants.BURSE)),
                                    Mathf.FloorToInt(Constants.current.burseSize.x), Mathf.FloorToInt(Constants.current.burseSize.y));
        }
        else {
            fishBucks = 0;
        }


        return fishBucks;
    }    
}
