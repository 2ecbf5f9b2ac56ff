using UnityEngine;

public class main_menu_1 : MonoBehaviour
{
    public static bool ignore_country;

    /// <summary>
    /// The selected mission, counted from 0.
    /// </summary>
    public static int mission_no;
}
