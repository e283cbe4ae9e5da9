/*
 * Clamps this object's y coordinate every frame against a reference transform, keeping x and z
 * unchanged.
 */
using UnityEngine;

public class StopATYPosition : MonoBehaviour {
	public Transform positionToMaintain;

	
	public bool freezeUp = true;
	public bool freezeDown = false;
	void Update () {
		if(freezeUp){
			if(transform.position.y < positionToMaintain.position.y){
				transform.position = new Vector3(transform.position.x, positionToMaintain.position.y, transform.position.z);
			}	
		}
		
		// With freezeDown, a y above the reference is lowered to it; for example, reference 2 and
		// y 4 becomes 2.
		if(freezeDown){
			if(transform.position.y > positionToMaintain.position.y){
				transform.position = new Vector3(transform.position.x, positionToMaintain.position.y, transform.position.z);
			}	
		}
	}
}
