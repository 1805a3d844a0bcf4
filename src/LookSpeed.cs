/*
 * Exposes a Rigidbody field, rig, to be assigned in the Unity Inspector.
 */
using UnityEngine;

public class LookSpeed : MonoBehaviour
{
    public Rigidbody rig;


    void Start()
    {

    }

    void Update()
    {

    }
}
