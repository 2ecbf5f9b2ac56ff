using UnityEngine;

/// <summary>
/// On the player: hides the gun once an enemy's kill cam has run.
/// </summary>
public class player_gun : MonoBehaviour
{
    public GameObject gun_obj;

    public void hide_gun()
    {
        gun_obj.SetActive(false);
    }
}
