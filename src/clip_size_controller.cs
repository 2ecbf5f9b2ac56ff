/*
 * Shows a weapon's stored clip-size level as lit blips and offers the next level's price. Awake
 * seeds the PlayerPrefs key with initial_value if it is missing, and each enable reads the key
 * back to refresh the blips and the upgrade button.
 */
using UnityEngine;
using UnityEngine.UI;

public class clip_size_controller : MonoBehaviour
{
    public int weapon_number = 1;

    string weapon_name;
    public int initial_value = 1;
    public int final_value = 3;
    public GameObject[] blips;
    public Text upgrade_price_text;

    public int[] upgrade_prices;    
    public GameObject upgrade_btn;    

    void Awake()
    {
        weapon_name = weapon_number.ToString();
        set_player_prefs();
    }
    void Start()
    {
    }

    void OnEnable()
    {     
        activate_blips();
    }

    public void set_player_prefs()
    {
        if (!PlayerPrefs.HasKey("weapon_" + weapon_name + "_clipsize"))
        {
            PlayerPrefs.SetInt("weapon_" + weapon_name + "_clipsize", initial_value);
        }
    }

    public void activate_blips()
    {   
        int total = PlayerPrefs.GetInt("weapon_"+ weapon_name + "_clipsize");
        // Slot 0 of blips is never touched, and blip i is lit for i from 1 to total. For example,
        // total 2 lights blips 1 and 2 and turns off the rest.
        for (int i = 1; i < blips.Length; i++)
        {
            if (i <= total)
            {                
                blips[i].SetActive(true);
            }
            else
            {
                blips[i].SetActive(false);
            }
        }
        if (total < final_value)
        {
            upgrade_btn.SetActive(true);            
            // The price shown is for the next level, so upgrade_prices is indexed by level. At
            // level 1 the label shows upgrade_prices[2].
            total+=1;
            upgrade_price_text.text = upgrade_prices[total].ToString();
        }
        else
        {            
            upgrade_btn.SetActive(false);
            upgrade_price_text.text = string.Empty;
        }
    }
}
