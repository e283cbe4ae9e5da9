/*
 * Drags the object with the mouse and snaps it back to (startX, startY, -9) on release; setMagic
 * marks press (1) and release (2), and resetMagic tracks 2D trigger overlap.
 */
using UnityEngine;

public class DragDropScript : MonoBehaviour {
	private bool dragging = false;
	private float distance;
	public int setMagic;
	public int resetMagic;
	public float startX;
	public float startY;
	
	// Use this for initialization
	void Start () {
		setMagic = 0;
		resetMagic = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (dragging) {
			Ray rayPoint = Camera.main.ScreenPointToRay (Input.mousePosition);
			Vector3 rayPosition = rayPoint.GetPoint(distance);
			rayPosition.z = -9;
			transform.position = rayPosition;	
		}
	}
	
	void OnMouseEnter () {
	}
	
	void OnMouseExit () {
	}
	
	void OnMouseDown () {
		// The camera distance is measured once at press, so Update keeps the object at that depth
		// along the cursor ray.
		distance = Vector3.Distance(transform.position, Camera.main.transform.position);
		dragging = true;
		setMagic = 1;
		resetMagic = 1;
	}
	
	void OnMouseUp () {
		dragging = false;
		setMagic = 2;
		transform.position = new Vector3(startX, startY, -9);
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		// Stays 0 while touching a trigger; leaving it sets 1 again.
		resetMagic = 0;
	}
	
	void OnTriggerExit2D (Collider2D other) {
		resetMagic = 1;
	}
}
