/*
 * Each time the object is enabled, rotates it by a random whole-degree angle on each axis whose
 * flag is set. By default only Z is set.
 */
using UnityEngine;

public class FPSRandomRotateAngle : MonoBehaviour
{
    public bool RotateX;
    public bool RotateY;
    public bool RotateZ = true;

    Transform t;

    void Awake()
    {
        t = transform;
    }

    private void OnEnable()
    {
        var r = Vector3.zero;
        if (RotateX)
        {
            r.x = UnityEngine.Random.Range(0, 360);
        }
        if (RotateY)
        {
            r.y = UnityEngine.Random.Range(0, 360);
        }
        if (RotateZ)
        {
            r.z = UnityEngine.Random.Range(0, 360);
        }
        // Rotate is relative, so each enable adds to the rotation left by the previous one instead
        // of resetting it.
        t.Rotate(r);
    }
}
