/*
 * On each enable, cross-fades to the named Animation clip. Once the clip's length has passed in
 * scaled time it deactivates the object, so enabling it again replays the clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class on_enable_anim : MonoBehaviour
{
    Animation anim;
    public string anim_name = "fired_anim_1";
    void Awake()
    {
        anim = gameObject.GetComponent<Animation>();
    }
    private void OnEnable()
    {
        anim.CrossFade(anim_name);
        StartCoroutine(wait_for_animation(anim[anim_name].length));
    }

    public IEnumerator wait_for_animation(float length)
    {
        yield return new WaitForSeconds(length);
        gameObject.SetActive(false);
    }
}
