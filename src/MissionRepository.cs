/*
 * Turns a mission into display text by choosing a localization key from the mission's type. It
 * passes the mission's Target and/or Times values as arguments to
 * LocalizzationController.Instance.Get.
 */
using static MissionModel;

public class MissionRepository {

  public string MissionDescription(MissionModel mission) {
    switch(mission.Type) {
      case MissionModel.MissionType.DONT_FAIL_A_SHOT:
        return DontFailAShotDescription(mission);
      case MissionModel.MissionType.DONT_MASH_X:
        return DontMashXDescription(mission);
      case MissionModel.MissionType.MASH_ALL_EGGS:
        return MashAllEggsDescription(mission);
      case MissionModel.MissionType.MASH_ALL_X:
        return MashAllXDescription(mission);
      case MissionModel.MissionType.MASH_X_FOR_Y_TIMES:
        return MashXForYTimesDescription(mission);
      case MissionModel.MissionType.MASH_N_EGGS:
        return MashNEggsMissionDescription(mission);
    }
    // Any mission type without a case above falls through to here, so callers get an empty string
    // rather than an exception.
    return "";
  }

  private string DontFailAShotDescription(MissionModel mission) {
    return LocalizzationController.Instance.Get("game_mission_dont_fail_a_shot");
  }

  private string DontMashXDescription(MissionModel mission) {
    return LocalizzationController.Instance.Get("game_mission_dont_mash_x", mission.Target);
  }

  private string MashAllEggsDescription(MissionModel mission) {
    return LocalizzationController.Instance.Get("game_mission_mash_all_eggs");
  }

  private string MashAllXDescription(MissionModel mission) {
    return LocalizzationController.Instance.Get("game_mission_mash_all_x", mission.Target);
  }

  private string MashXForYTimesDescription(MissionModel mission) {
    // Times is passed before Target, the reverse of the order in the type name, so the translation
    // for this key must match that argument order.
    return LocalizzationController.Instance.Get("game_mission_mash_x_for_y_times", mission.Times, mission.Target);
  }

  private string MashNEggsMissionDescription(MissionModel mission) {
    // The egg count comes from Times, not Target.
    return LocalizzationController.Instance.Get("game_mission_mash_n_eggs", mission.Times);
  }
}
