/*
 * Fails the level when an egg tagged eggTag escapes, clearing completion and returning GAMEOVER;
 * all hits and empty hits answer OK.
 */
using UnityEngine;

public class MashAllXMission: BaseLevelMission
{

    public MashAllXMission(string eggTag) {
        this.eggTag = eggTag;
    }

	public override int CheckForHitEgg(GameObject egg)
    {
        return MissionResponse.OK;
    }

    public override int CheckForEggEscaped(GameObject egg)
    {
        if (egg.tag == eggTag) {
            missionCompleted = false;
            return MissionResponse.GAMEOVER;
        }
        return MissionResponse.OK;
    }

    public override int CheckForEmptyHit()
    {
        return MissionResponse.OK;
    }

    private string eggTag;
}
