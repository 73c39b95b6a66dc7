/*
 * Fails the level if any egg whose tag appears in the list escapes: that escape clears completion
 * and returns GAMEOVER. Hits and empty hits always answer OK; an empty list never fails.
 */
using UnityEngine;

public class MashAllEggsMission: BaseLevelMission
{

    public MashAllEggsMission(string[] eggTagList) {
        this.eggTagList = eggTagList;
    }

    public override int CheckForHitEgg(GameObject egg)
    {
        return MissionResponse.OK;
    }

    public override int CheckForEggEscaped(GameObject egg)
    {
        foreach(string tag in eggTagList) {
            if (tag.Equals(egg.tag)) {
                missionCompleted = false;
                return MissionResponse.GAMEOVER;
            }
        }
        return MissionResponse.OK;
    }

    public override int CheckForEmptyHit()
    {
        return MissionResponse.OK;
    }

    private string[] eggTagList;
}
