/*
 * Keeps the HUD's item counts in step with PlayerPrefs: Start finds the HUD and shows the saved
 * counts, and each use lowers its saved count, acts, then shows the counts again.
 */
using UnityEngine;

/// <summary>
/// The player's air strikes, medic packs and shields, saved under "air_strike_count",
/// "medic_pack_count" and "shield_count".
/// </summary>
public class store_item_controller : MonoBehaviour
{
    InGameGUI gui_script;

    void Start()
    {
        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        calculate_variable_values();
    }

    public void calculate_variable_values()
    {
        gui_script.set_items_gui_values(PlayerPrefs.GetInt("air_strike_count", 0), PlayerPrefs.GetInt("medic_pack_count", 0), PlayerPrefs.GetInt("shield_count", 0));
    }

    public void bombard_enemies()
    {
        // The saved count drops by one with no check first, so a use at 0 saves -1.
        PlayerPrefs.SetInt("air_strike_count", PlayerPrefs.GetInt("air_strike_count", 0) - 1);
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy_soldier"))
        {
            enemy.SendMessage("die_with_air_strike");
        }
        calculate_variable_values();
    }

    public void use_medic_kit()
    {
        PlayerPrefs.SetInt("medic_pack_count", PlayerPrefs.GetInt("medic_pack_count", 0) - 1);
        // Zero damage is full health.
        gui_script.health_changes(0);
        calculate_variable_values();
    }
}
