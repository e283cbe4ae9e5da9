using UnityEngine;

public class StopATYPosition : MonoBehaviour {
	public Transform positionToMaintain;

	
	public bool freezeUp = true;
	public bool freezeDown = false;
	void Update () {
		if(freezeUp){
			if(transform.position.y < positionToMaintain.position.y){
				transform.position = Vector3.Lerp(transform.position, positionToMaintain.position, 1000);
			}	
		}
		
		if(freezeDown){
			if(transform.position.y > positionToMaintain.position.y){
				transform.position = Vector3.Lerp(transform.position, positionToMaintain.position, 1000);
			}	
		}
	}
}
