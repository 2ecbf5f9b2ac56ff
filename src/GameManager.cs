using UnityEngine;

/// <summary>
/// The level's score counters and wave state. level_no is set by the menu and by
/// InGameGUI.next_button_pressed, so Awake leaves it as it is.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static int level_no;
    public static int soldier_killed;
    public static int headshot_count;
    public static int humvee_destroyed;
    public static int heli_destroyed;
    public static bool waves_completed;

    void Awake()
    {
        // The counters are static, so they are reset here or they would carry into the next level's score.
        soldier_killed = 0;
        headshot_count = 0;
        humvee_destroyed = 0;
        heli_destroyed = 0;
        waves_completed = false;
    }

    void Update()
    {
        // The level is won once every wave has spawned and no soldier is left.
        if (waves_completed && GameObject.FindGameObjectsWithTag("enemy_soldier").Length == 0)
        {
            GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>().game_is_ended(true);
        }
    }
}
