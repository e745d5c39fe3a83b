// Stand-in for the GreedyGame SDK (GreedyGame.Runtime, GreedyGame.Commons): no float-unit ads here.
// Each call writes a line to the log; the float unit's texture is never there (null).
using UnityEngine;

namespace GreedyGame.Commons
{
	public delegate void FloatUnitTextureCallback(Texture2D texture);
}

namespace GreedyGame.Runtime
{
	using GreedyGame.Commons;

	public class GreedyGameAgent
	{
		private static GreedyGameAgent _instance;
		public static GreedyGameAgent Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GreedyGameAgent();
				}
				return _instance;
			}
		}

		public void showEngagementWindow(string unitId)
		{
			Debug.Log("GreedyGameAgent: showEngagementWindow " + unitId);
		}

		public void fetchFloatUnit(string unitId)
		{
			Debug.Log("GreedyGameAgent: fetchFloatUnit " + unitId);
		}

		public void removeCurrentFloatUnit()
		{
			Debug.Log("GreedyGameAgent: removeCurrentFloatUnit");
		}

		public void getFloatUnitTexture(string unitId, FloatUnitTextureCallback callback)
		{
			Debug.Log("GreedyGameAgent: getFloatUnitTexture " + unitId + " (no texture)");
			callback(null);
		}
	}
}
