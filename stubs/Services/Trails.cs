// Stand-in for the trail and effect renderers of the ground scenes (Xft.XWeaponTrail, WeaponTrail,
// CFX_Demo_Translate): empty components, nothing draws here.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
	}
}

public class WeaponTrail : MonoBehaviour
{
}

public class CFX_Demo_Translate : MonoBehaviour
{
}
