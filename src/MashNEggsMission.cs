/*
 * Counts every egg hit regardless of tag, and every check answers OK; completion needs the count
 * to equal times exactly, so with times 5 a sixth hit makes it false again.
 */
using UnityEngine;

public class MashNEggsMission: BaseLevelMission
{
    public MashNEggsMission(int times) {
        this.times = times;
        this.hit = 0;
    }

	public override int CheckForHitEgg(GameObject egg)
    {
        hit++;
        return MissionResponse.OK;
    }

    public override int CheckForEggEscaped(GameObject egg)
    {
        return MissionResponse.OK;
    }

    public override int CheckForEmptyHit()
    {
        return MissionResponse.OK;
    }

    protected override bool isMissionCompleted()
    {
        return hit == times;
    }

    private int times;
    private int hit;
}
