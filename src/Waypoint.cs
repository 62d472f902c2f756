/*
 * Holds only nextDir, which Example sets to 1 on each waypoint.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public float nextDir;
}
