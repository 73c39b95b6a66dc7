/*
 * A reward of one type and a count. getTypeName gives a lowercase readable label for the type.
 */
using System;

public class Gift {
		
	public enum GiftType {
		Bomb, ComboPower, SlowPower, Coins
	}

	public GiftType type;
	public int count;

	public String getTypeName() {
        switch (type)
        {
            case GiftType.Bomb:
                return "bomb";
            case GiftType.ComboPower:
                return "combo power";
            case GiftType.SlowPower:
                return "slow power";
            case GiftType.Coins:
                return "coins";
            // Any enum value outside the four named ones gets an empty label.
            default:
                return "";
        }
    }
}
