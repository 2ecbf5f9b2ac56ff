/*
 * Shows one upgradable stat of a weapon as a fill bar and sells its next level for coins. The
 * PlayerPrefs key weapon_<number>_<inventory_name> is seeded in Awake and read on each enable by
 * fill_bar. upgrade_pressed raises that key, charges total_coins, and tells the Weapon_Selection
 * panel to refresh its coin display.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventory : MonoBehaviour
{
    public string inventory_name;
    public int weapon_number = 1;
    string weapon_name;
    int next_invent_no;
    public int initial_value = 1;
    public int final_value = 3;
    public Text upgrade_price_text;

    public int[] upgrade_prices;
    
    public GameObject upgrade_btn;
    public GameObject not_enough_coinobj;

    public Image bar_image;

    void Awake()
    {
        string weapon = weapon_number.ToString();
        weapon_name = "weapon_" + weapon + "_" + inventory_name;        
        set_player_prefs();
    }
    void Start()
    {
    }

    void OnEnable()
    {
        fill_bar();
    }

    public void set_player_prefs()
    {
        if (!PlayerPrefs.HasKey(weapon_name))
        {
            PlayerPrefs.SetInt(weapon_name, initial_value);
        }
    }

    public void fill_bar()
    {       
        int total = PlayerPrefs.GetInt(weapon_name);
        // Each level fills a fifth of the bar: level 3 gives 0.6 and level 5 a full bar.
        bar_image.fillAmount = total * 0.2f;
        if (total < final_value)
        {            
            // next_invent_no becomes the level to buy, and the label shows that level's entry in
            // upgrade_prices. At the cap it stays equal to the current level.
            total += 1;
            upgrade_price_text.text = upgrade_prices[total].ToString();
        }
        else
        {
            upgrade_btn.SetActive(false);
            upgrade_price_text.text = "UPGRADED";
        }
        next_invent_no = total;
    }

    public void upgrade_pressed()
    {
        int existing_total_coins = PlayerPrefs.GetInt("total_coins", 0);
        // The price is read back from the label, so this depends on fill_bar having written a
        // number there.
        int price_of_upgrade = int.Parse(upgrade_price_text.text);
        if (existing_total_coins >= price_of_upgrade)
        {
            PlayerPrefs.SetInt(weapon_name, next_invent_no);
            fill_bar();
            // Example: 500 coins and a 200 price leave 300 saved as total_coins.
            existing_total_coins -= price_of_upgrade;
            PlayerPrefs.SetInt("total_coins", existing_total_coins);
            GameObject canvas = transform.root.gameObject;
            // Looks up a direct child named Weapon_Selection under the root canvas.
            GameObject select = canvas.transform.Find("Weapon_Selection").gameObject;
            select.SendMessage("show_total_coins");
        }
        else
        {
            if (not_enough_coinobj != null)
            {
                not_enough_coinobj.SetActive(true);
            }
        }
    }
}
