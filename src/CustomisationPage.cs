/*
 * Holds the current customisation choice for each part of the male and female characters as static
 * indices. The two classes have the same members, and every field starts at 0.
 * UserProfile.ClearUserProfile sets each of them back to 0.
 */
using UnityEngine;

public class M_Character
{
	public static int headVal=0;
	public static int jerseyVal=0;
	public static int pantVal=0;
	public static int l_ForeArm=0;
	public static int r_ForeArm=0;
	public static int padsSwatch=0;
	public static int sPad=0;
	public static int nLace=0;
	public static int band=0;
	public static int bLet=0;
	public static int eRing=0;
	public static int hair=0;
	public static int helmet=0;
	public static int glass=0;
}

public class F_Character
{
	public static int headVal=0;
	public static int jerseyVal=0;
	public static int pantVal=0;
	public static int l_ForeArm=0;
	public static int r_ForeArm=0;
	public static int padsSwatch=0;
	public static int sPad=0;
	public static int nLace=0;
	public static int band=0;
	public static int bLet=0;
	public static int eRing=0;
	public static int hair=0;
	public static int helmet=0;
	public static int glass=0;
}
