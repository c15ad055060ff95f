/*
 * Spins the assigned pic transform about its local Z axis by speed degrees every frame.
 */
using UnityEngine;

public class UpGradeEffect : MonoBehaviour
{

    public Transform pic;

    public float speed = 1;

    public void Update()
    {
        if (pic != null)
        {
            pic.Rotate(0, 0, speed, Space.Self);
        }
    }
}
