using UnityEngine;

public class bullet_manager : MonoBehaviour
{
    public static bullet_manager Instance;

    /// <summary>
    /// The damage of one bullet.
    /// </summary>
    public float bullet_damage_capacity = 10f;

    void Awake()
    {
        Instance = this;
    }
}
