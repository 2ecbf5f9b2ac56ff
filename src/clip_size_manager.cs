/*
 * Mirrors the clip count from game_data as visible bullet icons. It plays a fired-bullet animation
 * whenever the count drops below the value from the previous call.
 */
using UnityEngine;

public class clip_size_manager : MonoBehaviour
{
    public GameObject[] bullets;
    public GameObject fired_bullet_anim;

    /// <summary>
    /// This is still 0 when Start makes its first call, so that call never triggers the fired
    /// animation.
    /// </summary>
    int last_time_bullets;
    // Use this for initialization
    void Start()
    {
        set_bullet_active(game_data.Instance.ist_clip_size);
        last_time_bullets = game_data.Instance.ist_clip_size;
    }

    public void set_bullet_active(int numbers)
    {      
        if (last_time_bullets > numbers)
        {
            fired_bullet_anim.SetActive(true);
        }

        // Slot 0 is skipped, and bullets 1 to numbers are shown.
        for (int i = 1; i < bullets.Length; i++)
        {
            if (i <= numbers)
            {                
                bullets[i].SetActive(true);
            }
            else
            {
                bullets[i].SetActive(false);
            }
        }
        last_time_bullets = numbers;
    }
}
