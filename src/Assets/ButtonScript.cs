/*
 * Turns a tap on this object's collider into a message sent to another object. Each frame the
 * first touch is checked; a touch that begins on the collider arms the button, and ending or
 * cancelling that touch near its start sends functionTocall to objectToNotify, with paramToSend
 * when sendParam is set.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
	
	public string labelText;
	public Camera c;
	public TextMesh theLabel;
	public Renderer labelRenderer;	
	public string functionTocall;
	public Transform objectToNotify;
	
	protected RaycastHit hit;
	protected Vector2 initialTouchPosition;
	protected Vector2 currentTouchPosition;
	public bool sendParam;
	protected bool touchedTheButton;
	public string paramToSend;
	public int sortingOrder = 20;
	
	void Awake()
	{
	    Init();
	}
	
	public virtual void Init(){
		
		// The label text is only applied when labelRenderer is assigned, so theLabel must also be
		// set in that case.
		if(labelRenderer!=null){
			labelRenderer.sortingOrder = sortingOrder;
			theLabel.text = labelText;	
		}		
	}
	
	void Update () {
		DetectGestures();
		
	}
	
	public virtual void DetectGestures(){
		
		if(Input.touchCount>0){			
			ProcessTouch(Input.GetTouch(0));			
		}
	}
	
	public virtual void ProcessTouch(Touch t){
		if(t.phase == TouchPhase.Began){
			Ray ray = c.ScreenPointToRay(t.position);
			if(collider.Raycast(ray,out hit, 1000.0f) ){
					initialTouchPosition = t.position;
					touchedTheButton = true;
			}
		} else if(touchedTheButton){
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {					
					touchedTheButton = false;
					// The threshold is in screen pixels: a release 25 pixels from the start counts
					// as a drag and sends nothing.
					if(Vector2.Distance(t.position, initialTouchPosition)<20){
						if(!sendParam){
							objectToNotify.SendMessage(functionTocall, SendMessageOptions.DontRequireReceiver);				
						}else{
							objectToNotify.SendMessage(functionTocall, paramToSend , SendMessageOptions.DontRequireReceiver);				
						}
					}								
			}
		
		}
	}
}
