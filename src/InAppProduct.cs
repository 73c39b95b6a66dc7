/*
 * An in-app store product that also carries what buying it gives: a coin amount, bomb, slow power
 * and combo power bonuses, and flags for removing ads and unlocking everything. The constructor
 * passes its ids and product type to InAppBaseProduct. The rewards are plain properties set
 * afterwards, with no checks, and they start at 0 or false.
 */
using UnityEngine.Purchasing;

public class InAppProduct: InAppBaseProduct {
		
	protected int money;
	protected int bombBonus;
	protected int slowPowerBonus;
	protected int comboPowerBonus;
	
	protected bool removeADV;
	protected bool unlockAll;
	
	public InAppProduct (
		string productId, 
		ProductType productType, 
		string androidProductId, 
		string iosProductId
	) : base (productId, productType, androidProductId, iosProductId) {}
	
	public int Money {
		get {
			return this.money;
		}
		set {
			this.money = value;
		}
	}
	
	public int BombBonus {
		get {
			return this.bombBonus;
		}
		set {
			this.bombBonus = value;
		}
	}
	
	public int SlowPowerBonus {
		get {
			return this.slowPowerBonus;
		}
		set {
			this.slowPowerBonus = value;
		}
	}
	
	public int ComboPowerBonus {
		get {
			return this.comboPowerBonus;
		}
		set {
			this.comboPowerBonus = value;
		}
	}
	
	public bool RemoveADV {
		get {
			return this.removeADV;
		}
		set {
			this.removeADV = value;
		}
	}
	
	public bool UnlockAll {
		get {
			return this.unlockAll;
		}
		set {
			this.unlockAll = value;
		}
	}

}
