/*
 * Fails the level when an egg whose tag equals eggTag is hit: that hit clears completion and
 * answers GAMEOVER, while hits on other eggs, escapes and empty hits answer OK.
 */
using UnityEngine;

public class DontMashXMission: BaseLevelMission
{

    public DontMashXMission(string eggTag) {
        this.eggTag = eggTag;
        Debug.Log("DontMashXMission " + eggTag);
    }

	public override int CheckForHitEgg(GameObject egg)
    {
        if (egg.tag == eggTag) {
            missionCompleted = false;
            Debug.Log("DontMashXMission CheckForHitEgg " + eggTag + " == " + egg.tag);
            return MissionResponse.GAMEOVER;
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

    private string eggTag;
}
