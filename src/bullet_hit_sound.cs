using UnityEngine;

/// <summary>
/// On the golden bullet: its hit.
/// </summary>
public class bullet_hit_sound : MonoBehaviour
{
    public AudioClip hit_clip;

    public void play_hit_sound()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        GetComponent<AudioSource>().PlayOneShot(hit_clip, 1f);
    }
}
