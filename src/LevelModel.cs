/*
 * Describes one level: its three missions, a game time, eleven named weights and a cap,
 * MaxNumLucy. Every weight setter recomputes the cached TotalWeight from all eleven fields.
 * Because the fields are private, the total always equals the sum of the current weights.
 */
using UnityEngine;

public class LevelModel {

	/// <summary>
	/// Missions are stored as passed, with no null check. Weights start at 0, so TotalWeight is 0
	/// until a weight is set.
	/// </summary>
	public LevelModel (MissionModel mission1, MissionModel mission2, MissionModel mission3) {
		this.Mission1 = mission1;
		this.Mission2 = mission2;
		this.Mission3 = mission3;
	}

	public MissionModel Mission1 { get; set; }
	public MissionModel Mission2 { get; set; }
	public MissionModel Mission3 { get; set; }

	public float GameTime { get; set; }

	private float sammyWeight;
	public float SammyWeight {
		get {
			return this.sammyWeight;
		}
		set {
			this.sammyWeight = value;
			// The total is recomputed on each write, so reading TotalWeight costs nothing. For
			// example, weights 2 and 3 with the rest at 0 give 5, and changing the 3 to 1 gives 4.
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float frankWeight;
	public float FrankWeight {
		get {
			return this.frankWeight;
		}
		set {
			this.frankWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float bobWeight;
	public float BobWeight {
		get {
			return this.bobWeight;
		}
		set {
			this.bobWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float lucyWeight;
	public float LucyWeight {
		get {
			return this.lucyWeight;
		}
		set {
			this.lucyWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float clarkWeight;
	public float ClarkWeight {
		get {
			return this.clarkWeight;
		}
		set {
			this.clarkWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float valentineWeight;
	public float ValentineWeight {
		get {
			return this.valentineWeight;
		}
		set {
			this.valentineWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float daveWeight;
	public float DaveWeight {
		get {
			return this.daveWeight;
		}
		set {
			this.daveWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float willowWeight;
	public float WillowWeight {
		get {
			return this.willowWeight;
		}
		set {
			this.willowWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float tobyWeight;
	public float TobyWeight {
		get {
			return this.tobyWeight;
		}
		set {
			this.tobyWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float augustWeight;
	public float AugustWeight {
		get {
			return this.augustWeight;
		}
		set {
			this.augustWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	private float rudolphWeight;
	public float RudolphWeight {
		get {
			return this.rudolphWeight;
		}
		set {
			this.rudolphWeight = value;
			this.totalWeight = this.GetTotalWeight ();
		}
	}

	/// <summary>
	/// Starts at 1 and is not part of TotalWeight.
	/// </summary>
	private int maxNumLucy = 1;
	public int MaxNumLucy {
		get {
			return this.maxNumLucy;
		}
		set {
			this.maxNumLucy = value;
		}
	}

	/// <summary>
	/// Has no setter, so only the weight setters change it.
	/// </summary>
	private float totalWeight = 0;
	public float TotalWeight {
		get {
			return this.totalWeight;
		}
	}

	/// <summary>
	/// Sums all eleven weight fields with no check for negative values. A new weight property must
	/// be added here too, or the total will leave it out.
	/// </summary>
	private float GetTotalWeight () {
		return (
			this.sammyWeight +
			this.frankWeight +
			this.bobWeight +
			this.lucyWeight +
			this.clarkWeight +
			this.valentineWeight +
			this.daveWeight +
			this.willowWeight +
			this.tobyWeight +
			this.augustWeight +
			this.rudolphWeight
		);
	}
}
