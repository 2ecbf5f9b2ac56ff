/*
 * A static count of levels per mission, five unless changed.
 */
using UnityEngine;

public class mission_sel_locking : MonoBehaviour
{
    public static int levels_in_mission = 5;
}
