using UnityEngine;

/// <summary>
/// The store panel. It remembers the panel it was opened from, and its close button goes back there.
/// </summary>
public class store : MonoBehaviour
{
    GameObject prev_panel;

    public void set_prev_panel(GameObject panel)
    {
        prev_panel = panel;
    }

    public void close_pressed()
    {
        gameObject.SetActive(false);
        prev_panel.SetActive(true);
        // Back in the level, the controls come back and the item counts show what was bought.
        InGameGUI gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        if (prev_panel == gui_script.ingame_penel)
        {
            gui_script.ShowIngameObjects();
            gui_script.refresh_values();
        }
    }
}
