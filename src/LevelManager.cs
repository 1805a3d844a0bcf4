/*
 * One shared static counter, times; the extra-time reward test expects 30 there.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static int times;
}
