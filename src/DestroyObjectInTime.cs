/*
 * Removes its own GameObject time seconds after the object starts.
 */
using UnityEngine;

public class DestroyObjectInTime : MonoBehaviour
{
    public float time;
    void Start()
    {
        Destroy(gameObject, time);
    }


}
