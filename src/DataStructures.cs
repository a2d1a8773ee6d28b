/*
 * Serializable records for unlockable balls and levels, each gated by a star count; levels also
 * store normal and key-mode goal times.
 */
using UnityEngine;
using System;

[Serializable]
public struct BallsData
{
    public int id;
    public int starsToUnlock;
    public string name;
    public GameObject prefab;
}

[Serializable]
public struct Level
{
    public int id;
    public int starsToUnlock;
    public string name;
    public float goalTime;
    public float keyModeGoalTime;
}
