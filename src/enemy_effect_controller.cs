/*
 * Plays a slow-motion effect for a given enemy Animation: the fade object is shown, the player is
 * turned to face the enemy, MouseLook is disabled and time runs at a fifth of normal speed. A
 * coroutine waits until the fade script's incrementStep reaches 1. It then tells the enemy's root
 * object to start killing the player and tells the player to hide the gun. Start must run first,
 * because it caches the player, MouseLook and the fade script.
 */
using UnityEngine;
using System.Collections;

public class enemy_effect_controller : MonoBehaviour
{
    public GameObject fade_in_object;

    private GameObject player_obj;
    private MouseLook touch_script;
    private curve_fadeout_image fade_inout_script;
    private Animation enemy_anim;

    void Start()
    {
        player_obj = GameObject.FindGameObjectWithTag("Player");
        touch_script = player_obj.GetComponent<MouseLook>();
        fade_inout_script = fade_in_object.GetComponent<curve_fadeout_image>();
    }


    void Update()
    {

    }

    public void start_the_effect(Animation anim_received)
    {
        enemy_anim = anim_received;
        fade_in_object.SetActive(true);
        player_obj.transform.LookAt(enemy_anim.transform.position);

        touch_script.enabled = false;

        Time.timeScale = 0.2f;
        StartCoroutine(Wait_for_effect_disable());
    }

    IEnumerator Wait_for_effect_disable()
    {
        while (fade_inout_script.incrementStep < 1)
        {
            yield return null;
        }
        enemy_anim.transform.root.gameObject.SendMessage("start_killing_player");
        player_obj.SendMessage("hide_gun");
    }



}
