/*
 * Stops a looping particle effect a set time after each enable, so re-enabling the object restarts
 * the countdown.
 */
using UnityEngine; 

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{
	// Public:
	public float effectDuration = 2.5f;
	
	// Private:
	private float currentDuration;
    

	void OnEnable()
	{
		currentDuration = effectDuration;
	}

	void Update()
	{
		if(currentDuration > 0)
		{
			currentDuration -= Time.deltaTime;
			
			if(currentDuration <= 0)
			{
				// Passing true also stops child particle systems.
				GetComponent<ParticleSystem>().Stop(true);
				
				var script = gameObject.GetComponent<CFX3_Demo_Translate>();
				if(script != null) script.enabled = false;
			}
		}
	}

}
