using UnityEngine;

public class remove_parent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Detaches in Start. The world pose is kept, but the object no longer follows its parent.
        transform.parent = null;
    }
}
