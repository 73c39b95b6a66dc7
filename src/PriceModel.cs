/*
 * Prices for lives and for small and big packs of each power, held in public static fields that
 * any code can change.
 */
using System.Collections.Generic;

public class PriceModel
{
		
	/// <summary>
	/// Keys run from 1 to 20 only, and each step adds 500, so key n costs 1000 + 500 × (n − 1). For
	/// example, key 5 costs 3000.
	/// </summary>
	public static Dictionary<int,int> lifePrice = new Dictionary<int,int>() {
		{ 1, 1000 },
		{ 2, 1500 },
		{ 3, 2000 },
		{ 4, 2500 },
		{ 5, 3000 },
		{ 6, 3500 },
		{ 7, 4000 },
		{ 8, 4500 },
		{ 9, 5000 },
		{ 10, 5500 },
		{ 11, 6000 },
		{ 12, 6500 },
		{ 13, 7000 },
		{ 14, 7500 },
		{ 15, 8000 },
		{ 16, 8500 },
		{ 17, 9000 },
		{ 18, 9500 },
		{ 19, 10000 },
		{ 20, 10500 }
	};
	
	public static int bombSmallPrice = 50;
	/// <summary>
	/// A big pack costs 100 for 30, about 3.3 each, against 5 each for a small pack of 10 at 50.
	/// </summary>
	public static int bombBigPrice = 100;
	
	public static int bombSmallPackSize = 10;
	public static int bombBigPackSize = 30;
	
	public static int comboPowerSmallPrice = 50;
	public static int comboPowerBigPrice = 100;
	
	public static int comboPowerSmallPackSize = 10;
	public static int comboPowerBigPackSize = 30;
	
	public static int slowPowerSmallPrice = 50;
	public static int slowPowerBigPrice = 100;
	
	public static int slowPowerSmallPackSize = 10;
	public static int slowPowerBigPackSize = 30;
	
}
