/*
 * Animates a UI scratch mark in two stages. First the child image's fill sweeps from 0 to 1 over
 * 0.25 s, then the object stretches from unit scale to a random target over 1.5 s. Update picks
 * the stage from the fill amount.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class scratch_effect : MonoBehaviour {
    public Image child_image;
    Image my_image;
    bool lerper_timer_called;
    float time_of_scrath = 0.25f;
    float time_of_scaling = 1.5f;
    float lerper;
    float scrath_lerper;
    float scaling_lerper;
    float smoother = 0.02f;

    Vector3 initial_scale = new Vector3(1,1,1);
    Vector3 final_scale;
    void Start()
    {
        // Width grows 2.5 to 3 times and height 1 to 1.3 times, chosen once per instance.
        final_scale = new Vector3(Random.Range(2.5f, 3f), Random.Range(1f, 1.3f), 1);
        transform.localScale = initial_scale;
        child_image.fillAmount = 0;
        my_image = gameObject.GetComponent<Image>();
    }

    void Update()
    {
        // Once scaling_lerper passes 1, Lerp returns final_scale exactly, so this check fails and
        // all work stops.
        if (transform.localScale.x < final_scale.x)
        {            
            // At 60 fps each frame adds about 0.0167 / 0.25 ≈ 0.067, so the fill stage lasts
            // roughly 15 frames before scaling starts.
            if (child_image.fillAmount <= 0.99f)
            {                
                scrath_lerper += Time.deltaTime / time_of_scrath;
                child_image.fillAmount = Mathf.Lerp(0, 1, scrath_lerper);
            }
            else
            {
                
                scaling_lerper += Time.deltaTime / time_of_scaling;
                transform.localScale = Vector3.Lerp(initial_scale, final_scale, scaling_lerper);
            }
        }        
    }

    IEnumerator move_lerper_with_time(float seconds)
    {
        float time_incrementer = smoother / seconds;

        lerper = 0;

        while (lerper < 1.0f)
        {
            lerper += time_incrementer;
            yield return new WaitForSeconds(time_incrementer);
        }
        lerper_timer_called = false;
    }
}
