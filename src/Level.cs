using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level of a pack: the start spots of the cue (B), yellow (S) and red (K) ball, the shot limit
/// and the cushion rule.
/// </summary>
[System.Serializable]
public class Level
{
    public Vector3 BBall;
    public Vector3 SBall;
    public Vector3 KBall;
    public int ShootLimit;
    public Band Band;

    // Spots taken by the balls placed on this level so far; not saved with the pack.
    List<Vector3> Spots = new List<Vector3>();

    public bool Check(Vector3 pPos)
    {
        return Spots.Contains(pPos);
    }

    public void Add(Vector3 pPos)
    {
        Spots.Add(pPos);
    }
}
