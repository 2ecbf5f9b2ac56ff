/*
 * Drives a slow-motion golden bullet shot. Awake nearly freezes time, and once start_moving is
 * called the bullet lerps from its spawn point to final_target while Update retimes the game at
 * fixed progress marks. final_target, and final_gb if anything is to be hit, must be set before
 * the flight ends, since Update reads both. Near the end the camera reveals the skeleton layer and
 * blood spawns. On arrival the hit is applied, the camera is handed back, and the bullet destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class golden_effect_controller_xray : MonoBehaviour
{
    public GameObject xray_mesh;
    public GameObject blood;

    private Vector3 final_target;
    private GameObject final_gb;
    private bool start_movement;
    /// <summary>
    /// Static, so it is shared across instances; each instance sets it true in Awake.
    /// </summary>
    public static bool is_golden_bullet;
    private GameObject zoom_panel;
    public GameObject cam_object;
    private Animation cam_anim;
    /// <summary>
    /// Flight progress from 0 to 1. It is used directly as the Lerp factor and compared against the
    /// stage marks in Update.
    /// </summary>
    float speed_lerper;
    Vector3 start_position;

    float speed_of_bullet = 200f;
    float bullet_damage_value = 10f;
    GameObject soldier;
    /// <summary>
    /// Time for a full flight in scaled seconds. Start replaces this default with the camera clip
    /// length divided by 14.5.
    /// </summary>
    float time_of_lerper=0.25f;

    void Awake()
    {
        // Time is almost stopped until the flight runs. Update only bails out at a timeScale of
        // zero, so it still runs at 0.005.
        Time.timeScale = 0.005f;
        soldier = GameObject.FindGameObjectWithTag("enemy_soldier");
        SetLayer();
        // The skeleton layer stays hidden until the x-ray stage.
        hide_xray();
        is_golden_bullet = true;
        if (GameObject.FindGameObjectWithTag("zoom_panel") != null)
        {
            zoom_panel = GameObject.FindGameObjectWithTag("zoom_panel");
            zoom_panel.SetActive(false);
        }
    }


    // Use this for initialization
    void Start()
    {
        speed_of_bullet = 10;
        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_golden_shot");
        }
        cam_anim = cam_object.GetComponent<Animation>();
        // Example: a 2.9 s camera clip gives 2.9 / 14.5 = 0.2 scaled seconds for the whole flight.
        time_of_lerper = cam_anim["cam_anim1"].length / (10f + 4.5f);
        cam_anim["cam_anim1"].speed = 2.5f;
        start_position=transform.position;
    }


    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale <= 0) return;
        if (start_movement)
        {
            // Ramp phase: this adds 1 per scaled second while the MoveTowards below removes 0.5,
            // so the net climb is 0.5 per scaled second until timeScale reaches 5 and the phase
            // ends.
            if (initial_point)
            {
                if (Time.timeScale < 5)
                {
                    Time.timeScale += 1f * Time.deltaTime;
                }
                else if (Time.timeScale >= 5)
                {
                    Time.timeScale = 5;
                    initial_point = false;
                }
            }
            // deltaTime is scaled, so progress follows the current timeScale. At 0.01 the flight
            // advances a hundredth as fast as at 1.
            speed_lerper +=  (Time.deltaTime / time_of_lerper);
            // After the ramp this eases time down toward 0.1. It also pulls the low values set at
            // the marks below slowly back up, since deltaTime shrinks with them.
            Time.timeScale=Mathf.MoveTowards(Time.timeScale, 0.1f, 0.5f*Time.deltaTime);
            transform.position = Vector3.Lerp(start_position,final_target, speed_lerper);
            // Each mark fires once because of its flag. At 85% time drops to 0.02, at 95% to 0.01
            // with the x-ray shown, and at 99.9% to 0.001 with blood.
            if (speed_lerper >= 0.85f && !first_point)
            {
                first_point=true;
                Time.timeScale = 0.02f;
            }            
            if (speed_lerper >= 0.95f && !second_point)
            {
                second_point=true;                
                Time.timeScale = 0.01f;
                show_xray();
            }            
            if (speed_lerper >= 0.999f && !third_point)
            {
                third_point=true;                
                Time.timeScale = 0.001f;
                CreateBlood();
                soldier.GetComponent<enemy_damage>().animator.speed = 1f;
            }
            if (speed_lerper >= 1 && !final_point)
            {
                final_point=true;
                // Without a hit object, arrival only sets final_point, and the clamped Lerp keeps
                // the bullet sitting on the target.
                if (final_gb != null)
                {
                    hide_xray();
                    manipulate_final_effect();                
                }
            }
        }
    }

    /// <summary>
    /// Copies the main camera's pose into a temporary camera and puts the x-ray mesh under it, so
    /// the delayed Destroy removes both.
    /// </summary>
    void make_new_cam()
    {
        GameObject new_cam = new GameObject("new temp cam");
        new_cam.AddComponent<Camera>();
        new_cam.transform.position = cam_object.transform.position;
        new_cam.transform.rotation = cam_object.transform.rotation;
        xray_mesh.transform.parent = new_cam.transform;
        Destroy(new_cam, 3);
    }

    public void set_final_target(Vector3 target_to_set)
    {
        final_target = target_to_set;
        transform.LookAt(final_target);
    }

    public void set_final_gb(GameObject gb_to_set)
    {
        if (gb_to_set != null)
        {
            final_gb = gb_to_set;
        }
    }

    public void manipulate_final_effect()
    {

        if (final_gb.tag == "enemy_soldier")
        {
            bullet_damage_value = bullet_manager.Instance.bullet_damage_capacity;
            // Golden hits send a fixed 10000 damage.
            final_gb.SendMessage("damage_is", 10000f);
        }
        GameObject.FindGameObjectWithTag("gun").GetComponent<Gun>().do_headshot_things();
        gameObject.SendMessage("play_hit_sound");

        // The camera is released here, before Destroy_Me runs, so it is out of this object's
        // hierarchy before the bullet is removed.
        stop_cam_nullparent();
        if (zoom_panel != null)
        {
            zoom_panel.SetActive(true);

        }
        StartCoroutine(Destroy_Me());
    }

    IEnumerator Destroy_Me()
    {
        // A realtime wait, so the 0.25 s delay holds even though timeScale is near zero at this
        // point.
        yield return new WaitForSecondsRealtime(0.25f);
        Destroy(gameObject);
    }
    public void start_moving()
    {
        start_movement = true;
        gameObject.SendMessage("fade_out", SendMessageOptions.DontRequireReceiver);
        start_cam_animation();
    }
    public void start_cam_animation()
    {        
        Animation anim = cam_object.GetComponent<Animation>();
        anim.CrossFade("cam_anim1", 0.01f);
    }
    public void stop_cam_nullparent()
    {
        cam_object.GetComponent<goBack_to_player>().lerp_pos.parent = null;
        cam_object.transform.parent = null;
        Animation anim = cam_object.GetComponent<Animation>();
        anim.Stop();
        cam_object.SendMessage("start_backing", this.gameObject);
    }

    public void stop_all_enemies()
    {
        GameObject[] enemy_soldier_list = GameObject.FindGameObjectsWithTag("enemy_soldier");
        if (enemy_soldier_list.Length > 0)
        {
            foreach (GameObject gb in enemy_soldier_list)
            {
                if (gb != null)
                {
                    // DontRequireReceiver lets soldiers without the handler be passed over without
                    // an error.
                    gb.SendMessage("golden_shot_stop_navmesh_agent", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
    }

    void show_xray()
    {
        // OR sets the skeleton layer's bit in the camera mask; with skeleton on layer 8 that is
        // bit value 256. hide_xray clears the same bit with AND NOT.
        cam_object.GetComponent<Camera>().cullingMask |= 1 << LayerMask.NameToLayer("skeleton");
        xray_mesh.SetActive(true);
    }
    void hide_xray()
    {
        cam_object.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("skeleton"));
        xray_mesh.SetActive(false);
    }
    /// <summary>
    /// One-shot flags for the Update stages. initial_point starts true so the speed ramp runs
    /// first.
    /// </summary>
    bool first_point = false;
    bool second_point = false;
    bool third_point = false;
    bool final_point = false;
    bool initial_point = true;

    void CreateBlood()
    {
        Instantiate(blood, transform.position, Quaternion.identity);

    }
    /// <summary>
    /// Puts each object in the soldier's hierarchy that has a collider onto the Default layer.
    /// Objects without colliders keep their layer.
    /// </summary>
    void SetLayer()
    {
        var childrens = soldier.GetComponentsInChildren<Transform>();
        foreach (Transform child in childrens)
        {
            GameObject tmp_child = child.gameObject;
            if (tmp_child.GetComponent<Collider>() != null)
            {
                tmp_child.layer = LayerMask.NameToLayer("Default");
            }
        }
    }
}
