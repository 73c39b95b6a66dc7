/*
 * Base for level missions whose checks return MissionResponse codes; completion starts true and is
 * read through the overridable isMissionCompleted, so subclasses may ignore the stored flag.
 */
using UnityEngine;

public abstract class BaseLevelMission
{
    public BaseLevelMission()
    {
        missionCompleted = true;
    }

    public bool MissionCompleted
    {
        get { return isMissionCompleted(); }
        set { missionCompleted = value; }
    }

    protected virtual bool isMissionCompleted()
    {
        return missionCompleted;
    }

    public abstract int CheckForHitEgg(GameObject egg);

    public abstract int CheckForEggEscaped(GameObject egg);

    public abstract int CheckForEmptyHit();

    protected bool missionCompleted;
}
