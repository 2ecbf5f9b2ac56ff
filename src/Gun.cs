/*
 * Adds a headshot to GameManager's tally and, if an interactive_sound-tagged object exists, sends
 * it play_head_shot.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
    public void do_headshot_things()
    {
        GameManager.headshot_count++;
        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_head_shot");
        }
    }
}
