/*
 * Keeps the screen awake, gives the main camera a fixed orthographic projection of 7.6 by 10
 * units, and loads a Resources font that OnGUI applies to the GUI skin.
 */
using UnityEngine;

public class CameraScaleScript : MonoBehaviour {

	Font font;

	private const float aspect = 0.76f;
	private const float orthographicSize = 5f;

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Half-width is 5 × 0.76 = 3.8, whatever the screen's shape.
		Camera.main.projectionMatrix = Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, 
		                                               -orthographicSize, orthographicSize,
		                                               camera.nearClipPlane, camera.farClipPlane);
		font = (Font)Resources.Load("Fonts/Roboto-Medium");
		if (!font) {
			Debug.LogError("No font found, assign one in the inspector.");
			return;
		}
	}
	
	void OnGUI () 
	{
		GUI.skin.font = font;
	}
}
