using UnityEngine;

public class game_data
{
    public static readonly game_data Instance = new game_data();

    /// <summary>
    /// The first weapon's clip size, as its clip_size_controller shop row saves it.
    /// </summary>
    public int ist_clip_size
    {
        get { return PlayerPrefs.GetInt("weapon_1_clipsize"); }
    }
}
