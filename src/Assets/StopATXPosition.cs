using UnityEngine;

public class StopATXPosition : MonoBehaviour {
	public Transform positionToMaintain;


	public bool freezeLeft = true;
	public bool freezeRight = false;
	void Update () {
		if(freezeLeft){
			if(transform.position.x < positionToMaintain.position.x){
				transform.position = Vector3.Lerp(transform.position, positionToMaintain.position, 1000);
			}	
		}
		
		if(freezeRight){
			if(transform.position.x > positionToMaintain.position.x){
				transform.position = Vector3.Lerp(transform.position, positionToMaintain.position, 1000);
			}	
		}
	}
}
