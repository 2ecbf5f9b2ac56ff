using UnityEngine;

/// <summary>
/// On the main camera: the buttons' click, and the air-strike and heavy-fire cues, which the
/// interactive_sound object plays.
/// </summary>
public class click_sound : MonoBehaviour
{
    public AudioClip click_clip;

    public void play_click_sound()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        GetComponent<AudioSource>().PlayOneShot(click_clip, 1f);
    }

    public void play_request_air_strike()
    {
        play_interactive_sound("play_request_air_support");
    }

    public void play_under_heavy_fire()
    {
        play_interactive_sound("play_under_heavyfire");
    }

    void play_interactive_sound(string cue)
    {
        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage(cue);
        }
    }
}
