/*
 * Builds the mission object for a MissionModel by its type, turning Egg targets into tag strings
 * through EggTags; the all-eggs mission gets the whole target list converted in order.
 */
using UnityEngine;
using System.Collections.Generic;

public static class LevelMissionFactory
{
	public static BaseLevelMission Create(MissionModel mission)
    {
        switch(mission.Type)
        {
            case MissionModel.MissionType.DONT_FAIL_A_SHOT:
                return new DontFailShotMission();
            case MissionModel.MissionType.MASH_ALL_X:
                return new MashAllXMission(EggTags[mission.Target]);
            case MissionModel.MissionType.DONT_MASH_X:
                return new DontMashXMission(EggTags[mission.Target]);
            case MissionModel.MissionType.MASH_ALL_EGGS:
                return new MashAllEggsMission(TagList(mission.TargetList));
            case MissionModel.MissionType.MASH_N_EGGS:
                return new MashNEggsMission(mission.Times);
            case MissionModel.MissionType.MASH_X_FOR_Y_TIMES:
                return new MashXForYTimes(EggTags[mission.Target], mission.Times);
            // An unrecognised type yields null, so callers must handle a missing mission.
            default: 
                return null;
        }
    }

    /// <summary>
    /// Keeps order and length: [Bob, Lucy] becomes ["Bob", "Lucy"]. An Egg absent from EggTags
    /// throws KeyNotFoundException, as does a single target in Create.
    /// </summary>
    private static string[] TagList(Egg[] eggList)
    {
        var tagList = new string[eggList.Length];
        var i = 0;
        foreach (var e in eggList)
        {
            tagList[i] = EggTags[e];
            i++;
        }

        return tagList;
    }

    /// <summary>
    /// Each tag string must match the GameObject tags that the missions compare against.
    /// </summary>
    private static readonly Dictionary<Egg, string> EggTags = new Dictionary<Egg, string>()
    {
        {Egg.Bob, "Bob"},
        {Egg.Clark, "Clark"},
        {Egg.Dave, "Dave"},
        {Egg.Frank, "Frank"},
        {Egg.Lucy, "Lucy"},
        {Egg.Sammy, "Sammy"},
        {Egg.Valentine, "Valentine"},
        {Egg.Willow, "Willow"},
        {Egg.August, "August"},
        {Egg.Rudolph, "Rudolph"},
        {Egg.Toby, "Toby"},
        {Egg.All, "All"},
    };
}
