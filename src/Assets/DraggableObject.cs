/*
 * Lets the first touch drag this object, optionally locked to one axis, and then glide it back to
 * where it started. Update passes touch 0 to ProcessTouch, which raycasts co from mainCam when the
 * touch begins, moves the object while it moves, and on end or cancel raises a flag that makes
 * Update ease localPosition back to initPosition. Setting stop skips both. proccessTouches does
 * the same hit-test with a screen rectangle instead of a raycast.
 */
using UnityEngine;

public enum AllowedDragDirections {
	Horizontal,
	Vertical,
	Free
}

public class DraggableObject : MonoBehaviour {
	public Camera mainCam;
	public Camera touchesCam;
	
	private Vector3 screenPoint;
	private Vector3 initPosition;
	private Vector3 offset;
	public bool objTouch;
	
	public float objectWidth;
	public float objectHeight;
	public bool returnToInitialPosition = true;
	public AllowedDragDirections direction;
	bool shallReturnToInitialPosition;
	
	public Collider co;
	private RaycastHit hit;
	
	protected bool touchedTheObject;
	public bool stop;
	void Start(){
		// The local position captured here is the return target used by Update.
		initPosition = transform.localPosition;		

		
		// With no separate camera assigned, touch points are converted through mainCam.
		if(touchesCam == null){
			touchesCam = mainCam;
		}
	}
	
	public virtual void proccessTouches(Touch t){
		if (t.phase == TouchPhase.Began){
			screenPoint = mainCam.WorldToScreenPoint(transform.position);
			// The rectangle is centred on the object's screen point and sized in pixels by
			// objectWidth and objectHeight.
			Rect rect = new Rect(screenPoint.x - (objectWidth/2), screenPoint.y - (objectHeight/2), objectWidth, objectHeight);
			Debug.Log(rect);
			Debug.Log(t.position);
			if(rect.Contains(t.position)){
				offset = gameObject.transform.position - touchesCam.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, screenPoint.z));
				objTouch=true;
			}			
		}
		
		if (t.phase == TouchPhase.Moved && objTouch){
			
			var curScreenPoint = new Vector3(t.position.x, t.position.y, screenPoint.z);
			var curPosition = touchesCam.ScreenToWorldPoint(curScreenPoint) + offset;
			// Vertical keeps the current x and Horizontal keeps the current y; z always follows
			// the touch point.
			transform.position = new Vector3( 
				direction == AllowedDragDirections.Vertical 	? transform.position.x : curPosition.x, 
				direction == AllowedDragDirections.Horizontal	? transform.position.y : curPosition.y, 
				curPosition.z);
		
		}
		
		if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled ){
			objTouch=false;
			
			shallReturnToInitialPosition = true;
		}
	
	}
	
	void Update () {
			
			if(stop){
				return;
			}
			
			if (Input.touchCount > 0){						
				ProcessTouch(Input.GetTouch(0));
			}
			
		if(returnToInitialPosition){
			if(shallReturnToInitialPosition){
			// Moves at 40 units per second, about 0.67 units per frame at 60 fps; the flag clears
			// once within 0.5 units.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, initPosition, 40*Time.deltaTime);
			if(Vector3.Distance(transform.localPosition,initPosition)<0.5){
				shallReturnToInitialPosition=false;
				}
			}
		}
	
	}
	
	public void ProcessTouch(Touch t){
				
			if (t.phase == TouchPhase.Began) {					
				Ray ray = mainCam.ScreenPointToRay(t.position);
				
				if (co.Raycast (ray, out hit, 1000.0f)) {					
					screenPoint = mainCam.WorldToScreenPoint(transform.position);
					touchedTheObject = true;
					// Storing the offset keeps the grabbed point under the finger. Reusing
					// screenPoint.z converts the touch at the object's own depth.
					offset = gameObject.transform.position - touchesCam.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, screenPoint.z));
					objTouch = true;
				}
			}
			// Only a touch that began on the collider drags; other phases fall to the branch
			// below.
			if (t.phase == TouchPhase.Moved && touchedTheObject) {				
				var curScreenPoint = new Vector3(t.position.x, t.position.y, screenPoint.z);
				var curPosition = touchesCam.ScreenToWorldPoint(curScreenPoint) + offset;
				transform.position = new Vector3( 
				direction == AllowedDragDirections.Vertical 	? transform.position.x : curPosition.x, 
				direction == AllowedDragDirections.Horizontal	? transform.position.y : curPosition.y, 
				curPosition.z);
			} else if(touchedTheObject){
			
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				touchedTheObject = false;
				objTouch = false;
				shallReturnToInitialPosition = true;
			}
		}
	}
}
