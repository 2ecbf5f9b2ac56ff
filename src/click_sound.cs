using UnityEngine;

/// <summary>
/// On the main camera: the buttons' click.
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
}
