/*
 * Shows a weapon slot as locked or unlocked from a PlayerPrefs flag. Awake seeds the flag once,
 * unlocked only for weapon 1. Each enable then shows one of the two display objects to match the
 * stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class guns : MonoBehaviour
{
    public int this_weapon_no = 1;
    int max_upgrade_limit = 5;


    string weapon_string;
    
    public GameObject locked_obj, unlocked_obj;

    void Awake()
    {
        weapon_string = this_weapon_no.ToString();
        set_player_prefs();
    }

    void Start()
    {        
    }

    private void OnEnable()
    {
        activate_lock_unlock();
    }

    public void set_player_prefs()
    {
        // Existing values are left alone, so an unlock written later persists across launches.
        if (!PlayerPrefs.HasKey("weapons_unlocked_"+weapon_string))
        {
            if (this_weapon_no == 1)
            {
                PlayerPrefs.SetInt("weapons_unlocked_" + weapon_string, 1);
            }
            else
            {
                PlayerPrefs.SetInt("weapons_unlocked_" + weapon_string, 0);
            }
        }     
    }

    public void activate_lock_unlock()
    {
        // Only 0 shows the locked object, and any other value counts as unlocked.
        if (PlayerPrefs.GetInt("weapons_unlocked_" + weapon_string) == 0)
        {
            locked_obj.SetActive(true);
            unlocked_obj.SetActive(false);            
        }
        else
        {
            locked_obj.SetActive(false);
            unlocked_obj.SetActive(true);           
        }       
    }
}
