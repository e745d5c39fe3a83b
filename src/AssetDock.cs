using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The downloaded customisation textures, one list a slot: 0 head_M, 1 head_F, 2 hair_M, 3 hair_F,
/// 4 jersey_M, 5 jersey_F, 6 pant_M, 7 pant_F, 8 shoulder_M, 9 shoulder_F, 10 h_Gear, 11 glass,
/// 12-18 the male item icons (hair, headgear, face, glasses, shoulder, jersey, pants) and 19-25
/// the female ones. AssetManager fills it from the files in persistentDataPath.
/// </summary>
public class AssetDock
{
	public List<Texture> head_M = new List<Texture>();
	public List<Texture> head_F = new List<Texture>();
	public List<Texture> hair_M = new List<Texture>();
	public List<Texture> hair_F = new List<Texture>();
	public List<Texture> jersey_M = new List<Texture>();
	public List<Texture> jersey_F = new List<Texture>();
	public List<Texture> pant_M = new List<Texture>();
	public List<Texture> pant_F = new List<Texture>();
	public List<Texture> shoulder_M = new List<Texture>();
	public List<Texture> shoulder_F = new List<Texture>();
	public List<Texture> h_Gear = new List<Texture>();
	public List<Texture> glass = new List<Texture>();

	/// <summary>
	/// The item icons of the customisation page: 0 hair, 1 headgear, 2 face, 3 glasses, 4 shoulder,
	/// 5 jersey, 6 pants.
	/// </summary>
	public List<Texture>[] icons_M = new List<Texture>[7];
	public List<Texture>[] icons_F = new List<Texture>[7];

	List<Texture>[] slots;

	public AssetDock()
	{
		for (int i = 0; i < 7; i++)
		{
			icons_M[i] = new List<Texture>();
			icons_F[i] = new List<Texture>();
		}
		slots = new List<Texture>[] { head_M, head_F, hair_M, hair_F, jersey_M, jersey_F, pant_M, pant_F,
			shoulder_M, shoulder_F, h_Gear, glass,
			icons_M[0], icons_M[1], icons_M[2], icons_M[3], icons_M[4], icons_M[5], icons_M[6],
			icons_F[0], icons_F[1], icons_F[2], icons_F[3], icons_F[4], icons_F[5], icons_F[6] };
	}

	public List<Texture> Slot(int slot)
	{
		return slots[slot];
	}

	/// <summary>
	/// The slot's texture at index, or any one of the slot when random is set.
	/// </summary>
	public Texture GetAssetFromDock(int slot, bool random, int index = 0)
	{
		List<Texture> list = slots[slot];
		if (random)
		{
			index = Random.Range(0, list.Count);
		}
		return list[index];
	}
}
