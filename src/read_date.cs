/*
 * A single static flag, dev_release, for other scripts to read.
 */
using UnityEngine;

public class read_date : MonoBehaviour
{
    public static bool dev_release;
}
