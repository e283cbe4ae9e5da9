/*
 * Clamps this object's x coordinate every frame against a reference transform, keeping y and z
 * unchanged.
 */
using UnityEngine;

public class StopATXPosition : MonoBehaviour {
	public Transform positionToMaintain;


	public bool freezeLeft = true;
	public bool freezeRight = false;
	void Update () {
		if(freezeLeft){
			// With freezeLeft, an x below the reference is raised to it; for example, reference 5
			// and x 3 becomes 5.
			if(transform.position.x < positionToMaintain.position.x){
				transform.position = new Vector3(positionToMaintain.position.x, transform.position.y, transform.position.z);
			}	
		}
		
		if(freezeRight){
			if(transform.position.x > positionToMaintain.position.x){
				transform.position = new Vector3(positionToMaintain.position.x, transform.position.y, transform.position.z);
			}	
		}
	}
}
