/*
 * Counts hits on eggs tagged eggTag, ignoring others, and reports completion once the count
 * reaches times, staying complete after further hits; every check answers OK, so this mission
 * never ends the game.
 */
using UnityEngine;

public class MashXForYTimes: BaseLevelMission
{
    public MashXForYTimes(string eggTag, int times) {
        this.eggTag = eggTag;
        this.times = times;
        this.hit = 0;
    }

	public override int CheckForHitEgg(GameObject egg)
    {
        if (egg.tag == eggTag) {
            hit++;
        }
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
        return hit >= times;
    }

    private string eggTag;
    private int times;
    private int hit;
}
