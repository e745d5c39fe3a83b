using System;
using UnityEngine;

// Client Version
public class CustomVersion
{
	/// <summary>
	/// Versions are kept as strings and stay empty until set.
	/// </summary>
	public static string mVersion = string.Empty;
	public static string sVersion = string.Empty;
}

/// <summary>
/// Maps are null until assigned and come in male and female pairs.
/// </summary>
public class Customisation_Units
{
	public static string[] fm;//  <= Face Map MALE
	public static string[] ff;//  <= Face Map FEMALE
	
	public static string[] hm;//  <= Head Map MALE
	public static string[] hf;//  <= Head Map FEMALE
	public static string[] jm;//  <= Jersey Map MALE
	public static string[] jf;//  <= Jersey Map FEMALE
	public static string[] pm;//  <= Pants Map MALE
	public static string[] pf;//  <= Pants Map FEMALE
	public static string[] sm;//  <= Swatch Map MALE
	public static string[] sf;//  <= Swatch Map FEMALE
	public static string[] hgm;//  <= HG Map MALE
	public static string[] gm;//  <= g Map MALE
	public static string[] hgf;//  <= HG Map FEMALE
	public static string[] gf;//  <= g Map FEMALE
}

/// <summary>
/// Details of one store item; the price is a string and storeTime starts at 0.
/// </summary>
public class CustomStore
{
	public static string storeCat = string.Empty;
	public static string storeItem = string.Empty;
	public static string storePrice = string.Empty;
	public static int storeTime = 0;
	public static string storeImgLink = "http://assets.example/Asset+Bundles/icons/";
}
