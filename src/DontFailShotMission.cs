/*
 * Ends the game on any empty hit; egg hits and escapes always answer OK, leaving completion true.
 */
using UnityEngine;

public class DontFailShotMission: BaseLevelMission
{

    public override int CheckForHitEgg(GameObject egg)
    {
        return MissionResponse.OK;
    }

    public override int CheckForEggEscaped(GameObject egg)
    {
        return MissionResponse.OK;
    }

    public override int CheckForEmptyHit()
    {
        return MissionResponse.GAMEOVER;
    }
}
