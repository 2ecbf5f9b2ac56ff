/*
 * Shows the saved total_coins value, or 0 if none was saved, in a text whenever the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the canvas's "Weapon_Selection" child.
/// </summary>
public class weapon_selection : MonoBehaviour
{
    public Text total_coins_text;

    void OnEnable()
    {
        show_total_coins();
    }

    public void show_total_coins()
    {
        total_coins_text.text = PlayerPrefs.GetInt("total_coins", 0).ToString();
    }
}
