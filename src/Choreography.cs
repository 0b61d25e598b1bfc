/*
 * Two serializable records, each pairing an animation or pose ID with a time.
 */
using System;

[Serializable]
internal class Animations
{
    public int animationID;
    public float animationTime;
}

[Serializable]
internal class Poses
{
    public int poseID;
    public float timePose;
}
