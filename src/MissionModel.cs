using UnityEngine;

/// <summary>
/// A mission rule, the egg or eggs it names, and a count.
/// </summary>
public class MissionModel {

	private MissionType _type;
	private Egg _target;
	private Egg[] _targetList;
	private int _times;

	public MissionModel (MissionType type, Egg target, int times = 0) {
		this._type = type;
		this._target = target;
		// A single-target mission has no list, so TargetList is null here.
		this._targetList = null;
		this._times = times;
	}

	public MissionModel (MissionType type, Egg[] targetList, int times = 0) {
		this._type = type;
		// List missions use Egg.All as their single target.
		this._target = Egg.All;
		this._targetList = targetList;
		this._times = times;
	}

	public MissionType Type {
		get {
			return this._type;
		}
	}

	public Egg Target {
		get {
			return this._target;
		}
	}

	public Egg[] TargetList {
		get {
			return this._targetList;
		}
	}

	public int Times {
		get {
			return this._times;
		}
	}

	/// <summary>
	/// The order matters if the values are stored or compared as integers.
	/// </summary>
	public enum MissionType {
		DONT_MASH_X,            // missioni di tipo 0: non dovete masherare X!
		MASH_X_FOR_Y_TIMES,     // missioni di tipo 1: masherate X per Y volte!
		DONT_FAIL_A_SHOT,       // missioni di tipo 2: non mancate neanche un tiro!
        MASH_ALL_X,             // mashare tutte le uova di un tipo
        MASH_ALL_EGGS,           // mashare tutti i tipi di single uovo ( sammy, bob, frank ...) con solo race
        MASH_N_EGGS           // mashare N success egg
    }

}
