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
    }
}
