using UnityEngine;

/// <summary>
/// Takes the kill-cam camera back to the player and then ends the golden-bullet state.
/// </summary>
public class goBack_to_player : MonoBehaviour
{
    public Transform lerp_pos;
    public float back_speed = 10f;

    bool is_backing;

    public void start_backing(GameObject bullet)
    {
        is_backing = true;
    }

    void Update()
    {
        if (!is_backing)
        {
            return;
        }
        // Unscaled time, because the golden bullet leaves the time scale tiny.
        transform.position = Vector3.MoveTowards(transform.position, lerp_pos.position, back_speed * Time.unscaledDeltaTime);
        if (transform.position == lerp_pos.position)
        {
            is_backing = false;
            transform.rotation = lerp_pos.rotation;
            golden_effect_controller_xray.is_golden_bullet = false;
            Time.timeScale = 1f;
        }
    }
}
