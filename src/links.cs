using UnityEngine;

public class links : MonoBehaviour
{
    /// <summary>
    /// This game's own store page.
    /// </summary>
    public static string rate_us_link
    {
        get { return "https://play.google.com/store/apps/details?id=" + Application.identifier; }
    }
}
