/*
 * Plays voice callouts and effects for the game. Awake tags the object so others can find it and
 * call these methods by name, as the golden shot controller does with play_golden_shot. Every
 * public method is silent while GameManager1.isSoundMute is set, either directly or through
 * generic_player. Some methods pick a random clip from an array. generic_player keeps a one-deep
 * queue so a second generic callout waits for the current one instead of overlapping it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class interactive_sound_player : MonoBehaviour
{
    public AudioSource audio_player;
    public AudioClip[] mans_left;
    public AudioClip[] dont_waste_bullet;
    public AudioClip[] golden_bullet;
    public AudioClip head_shot;
    public AudioClip[] kill_them_all;
    public AudioClip looser;
    public AudioClip[] mission_accom;
    public AudioClip open_fire;
    public AudioClip random_military_sound;
    public AudioClip request_air_support;
    public AudioClip shoot_for_head;
    public AudioClip try_again;
    public AudioClip try_some_time;
    public AudioClip under_heavy_fire;
    public AudioClip you_are_notgood;
    public AudioClip you_not_forjob;
    public AudioClip[] you_are_spotted;
    public AudioClip[] generic_mission_fail;
    public AudioClip spotted_sound;
    public AudioClip[] wave_sounds;
    public AudioClip fire_sound;

    /// <summary>
    /// Quiet volume used for generic and queued callouts and the mans_left lines.
    /// </summary>
    float generic_vol = 0.3f;
    bool is_queued;
    AudioClip queued_clip;
    /// <summary>
    /// The last clip started through generic_player; its length sets how long a queued clip waits.
    /// </summary>
    AudioClip current_clip;

    public AudioClip barrel_blast;
    public AudioClip fail_music, success_music;
    public AudioClip enemy_die_sound;

    void Awake()
    {
        // Awake runs before Start, so other objects looking this tag up in their Start can find
        // it.
        gameObject.tag = "interactive_sound";
    }

    // Use this for initialization
    void Start()
    {
        // Replaces whatever AudioSource was assigned in the Inspector with the one on this object.
        audio_player = GetComponent<AudioSource>();
    }

    public void play_enemy_die_sound()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(enemy_die_sound, 5f);
    }

    public void play_mans_left(int no)
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        // The index is the number of men left. Out-of-range or empty slots only print a message
        // instead of playing.
        if (no < mans_left.Length && mans_left[no] != null)
        {
            audio_player.PlayOneShot(mans_left[no], generic_vol);
        }
        else
        {
            print("check mans left array! there is a problem");
        }
    }

    public void play_fail()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(fail_music, 1f);
    }

    public void play_success()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(success_music,1f);
    }

    public void play_looser()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(looser, 1f);
    }

    public void play_mission_accomplished()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        // An empty array plays nothing. The int form of Random.Range excludes its upper bound, so
        // a 3-clip array yields indices 0 to 2.
        if (mission_accom.Length > 0)
        {
            int clip_index = UnityEngine.Random.Range(0, mission_accom.Length);
            audio_player.PlayOneShot(mission_accom[clip_index], 2f);
        }
    }

    public void play_open_fire()
    {
        generic_player(open_fire);
    }
    public void play_random_military_sound()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(random_military_sound, 1f);
    }
    public void play_request_air_support()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(request_air_support, 1f);
    }
    public void play_under_heavyfire()
    {
        // Sends you_not_forjob through the generic queue and then plays under_heavy_fire straight
        // away.
        generic_player(you_not_forjob);
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(under_heavy_fire, 1f);
    }

    public void play_spotted_sound()
    {
        generic_player(spotted_sound);
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(spotted_sound, 1f);
    }

    public void play_generic_mission_fail()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        int clip_index = UnityEngine.Random.Range(0, generic_mission_fail.Length);
        audio_player.PlayOneShot(generic_mission_fail[clip_index], 2f);
    }

    public void play_wave_sound()
    {
        int clip_index = UnityEngine.Random.Range(0, wave_sounds.Length);
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(wave_sounds[clip_index], 2f);
    }

    public void generic_player(AudioClip sound_clip)
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        // A clip is queued only if a generic clip was started, the source is still busy and
        // nothing is already queued. Trace: A plays; B arrives mid-A and is queued; C arrives
        // during that wait, finds is_queued set, and plays at once as the new current_clip.
        if (current_clip != null && audio_player.isPlaying && !is_queued)
        {
            is_queued = true;
            queued_clip = sound_clip;
            // The wait is the full clip length counted from now, not the time remaining, and it is
            // in scaled time, so slow motion stretches it.
            StartCoroutine(play_queued(current_clip.length));
        }
        else
        {            
            current_clip = sound_clip;
            audio_player.PlayOneShot(sound_clip, generic_vol);
        }
    }

    IEnumerator play_queued(float time_to_wait)
    {        
        yield return new WaitForSeconds(time_to_wait);        
        is_queued = false;
        current_clip = queued_clip;
        audio_player.PlayOneShot(queued_clip, generic_vol);
    }

    public void play_youare_notforjob()
    {
        generic_player(you_not_forjob);
    }

    public void play_you_spotted()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        int clip_index = UnityEngine.Random.Range(0, you_are_spotted.Length);
        audio_player.PlayOneShot(you_are_spotted[clip_index], 2f);
    }

    public void play_youare_notgood()
    {
        generic_player(you_are_notgood);
    }

    public void play_dont_waste_bulet()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        int clip_index = UnityEngine.Random.Range(0, dont_waste_bullet.Length);
        audio_player.PlayOneShot(dont_waste_bullet[clip_index], 2f);
    }

    public void play_golden_shot()
    {
        // Also skipped while the source is playing any clip, so a golden-bullet line never
        // overlaps another sound on this source.
        if (GameManager1.isSoundMute || audio_player.isPlaying)
        {
            return;
        }
        int clip_index = UnityEngine.Random.Range(0, golden_bullet.Length);
        audio_player.PlayOneShot(golden_bullet[clip_index], 2f);
    }

    public void play_head_shot()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(head_shot, 1f);
    }

    public void play_kill_em_all()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        int clip_index = UnityEngine.Random.Range(0, kill_them_all.Length);
        audio_player.PlayOneShot(kill_them_all[clip_index], 2f);
    }

    public void play_kill_them_all()
    {
        if (GameManager1.isSoundMute)
        {            
            return;
        }
        int clip_index = UnityEngine.Random.Range(0, kill_them_all.Length);
        audio_player.PlayOneShot(kill_them_all[clip_index], 2f);
    }

    public void play_shoot_for_head()
    {
        generic_player(shoot_for_head);        
    }

    public void play_try_again()
    {
        generic_player(try_again);
    }
    public void try_some_othertime()
    {
        generic_player(try_some_time);
    }

    public void barrel_shot_sound()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        audio_player.PlayOneShot(barrel_blast,1f);
    }

    public void play_fire_sound()
    {
        if (GameManager1.isSoundMute)
        {
            return;
        }
        // Only one call in three plays, since Range(0, 3) returns 0, 1 or 2. The volume is random
        // between 0.01 and 0.5.
        float volume = UnityEngine.Random.Range(0.01f, 0.5f);
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            audio_player.PlayOneShot(fire_sound,volume);
        }
    }
}
