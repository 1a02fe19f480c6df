using UnityEngine;
using System.Collections;

/// <summary>
/// Tween que simula un saltito.
/// </summary>
public class NotificationTween : MonoBehaviour {
	#region Variables
	public Transform ignored;
	public float totalTime = 0.6f;
	public float maxHeight = 0.3f;
	public bool startEnabled;
	protected float elapsedTime;
	protected Vector3 startPosition;
	//Guardamos la posición del objeto que nos hayan marcado para ignorar. 
	protected Vector3 ignoredPos;
	#endregion
	#region Métodos

	/// <summary>
	/// Applies startEnabled on the first frame; the jump only runs once enabled, either here or by
	/// LaunchJump.
	/// </summary>
	public virtual IEnumerator Start() {
		enabled = startEnabled;
		// The jump base and ignored position LaunchJump would take, for a jump that starts enabled
		// without it.
		startPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
		if(ignored != null){
			ignoredPos = ignored.localPosition;
		}
		yield return null;
	}	
	
	// Update is called once per frame
	protected virtual void Update () {
		elapsedTime += Time.deltaTime;
		float alpha = elapsedTime/totalTime;
		float height = 0; 
		
		if (alpha >= 1) {
			alpha = 1;
		}
		
		// Progress runs 0..2. The first half rises with EaseOutQuint, and the second falls with
		// EaseInBounce as PingPong mirrors back. Example: 0.45 s of 0.6 gives 1.5, PingPong 0.5.
		alpha*=2;
		if (alpha < 1){
			height = Commons.Geom.Easing.Tween( 0, maxHeight, Mathf.PingPong(alpha, 1), Commons.Geom.Easing.Float.EaseOutQuint );
		}else{
			height = Commons.Geom.Easing.Tween( 0, maxHeight, Mathf.PingPong(alpha, 1), Commons.Geom.Easing.Float.EaseInBounce );
		} 
		
		transform.localPosition = startPosition+new Vector3(0, height, 0);

		// EndJump always relaunches, so the jump loops until DisableJump is called.
		if (alpha >= 2){			
			EndJump();
		}

		if(ignored != null){
			ignored.localPosition = ignoredPos;
		}
	}

	/// <summary>
	/// Lanza el Tween de salto.
	/// </summary>
	public virtual void LaunchJump() {
		//Antes hay que guardar la posición inicial del objeto.
		startPosition = transform.localPosition;
		// The jump base is always local y 0, whatever height the object had.
		startPosition.y = 0;
		if(ignored != null){
			ignoredPos = ignored.localPosition;
		}
		enabled = true;
	}

	/// <summary>
	/// Acaba el Tween de salto.
	/// </summary>
	public virtual void EndJump() {
		if(enabled){
			elapsedTime = 0;
			transform.localPosition = startPosition;
			enabled = false;
			if(ignored != null){
				ignored.localPosition = ignoredPos;
			}
		}
		LaunchJump();
	}

	/// <summary>
	/// Disable this tween.
	/// </summary>
	public void DisableJump() {
		enabled = false;
	}
	#endregion
}
