/*
 * Two static flags; click and hit sounds return early while isSoundMute is set.
 */
using UnityEngine;

public class GameManager1 : MonoBehaviour
{
    public static bool isSoundMute;
    public static bool make_weapon_selection;
}
