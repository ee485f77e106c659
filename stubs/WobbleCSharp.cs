// Stand-in for the WobbleCSharp effect: rocks its object about z, swinging with time, wobble degrees wide.
using System;
using UnityEngine;

public class WobbleCSharp : MonoBehaviour
{
    public float wobble;

    void Update()
    {
        var angles = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(angles.x, angles.y, (float)Math.Sin(Time.time * 2) * wobble);
    }
}
