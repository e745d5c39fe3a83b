/*
 * Counts down effectDuration from each enable, then stops the particle system and its children and
 * disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;
 
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float d;
        
	void OnEnable()
	{
		d = effectDuration; 
	}

	void Update()
	{
		if (d > 0)
		{
			d -= Time.deltaTime;
			if (d <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate translater = gameObject.GetComponent<CFX_Demo_Translate>();
				if (translater != null) translater.enabled = false;
			}
		}
	}
}
