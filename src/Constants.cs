/*
 * Two public static int settings: MoneyForBob is 3, LifeForLucy is 1.
 */
using UnityEngine;

public class Constants
{
	public static int MoneyForBob = 3;
	public static int LifeForLucy = 1;
}
