/*
 * A component whose only state is an array of transforms for others to read.
 */
using UnityEngine;

public class class_of_trans : MonoBehaviour
{
    public Transform[] trasn;
}
