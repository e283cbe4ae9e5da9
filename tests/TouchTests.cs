// The touch components in the example's scene Touch.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks how dragged objects in the Touch scene move, stop and return. xUnit builds a new instance
/// for each test, so the constructor relaunches the scene every time. GameTests.Play runs scripted
/// commands such as "drag name x,y" and "wait seconds", and positions are read by object name.
/// Component fields are changed between drags to test other settings.
/// </summary>
public class TouchTests {

	public TouchTests () {
		Player.Launch (Path.GetTempFileName (), "Touch");
	}

	static Vector3 At (string name) {
		return GameTests.Named (name).transform.position;
	}

	/// <summary>
	/// Compares within 0.001 world units because float positions rarely match exactly; the message
	/// shows both vectors.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True (Vector3.Distance (expected, actual) < 0.001f, "expected " + expected + ", at " + actual);
	}

	[Fact]
	public void DraggingKeepsTheDirectionAndGlidesBack () {
		GameTests.Play ("drag barra 20,100");
		Assert.Equal (3f, At ("barra").y);
		Assert.True (At ("barra").x < -1);
		GameTests.Play ("wait 1");
		Assert.InRange (Vector3.Distance (At ("barra"), new Vector3 (0, 3, 0)), 0, 0.5f);

		// Keeps x so the vertical drag below can be shown to change only y, with no glide back.
		float x = At ("barra").x;
		DraggableObject barra = GameTests.Named ("barra").GetComponent<DraggableObject> ();
		barra.direction = AllowedDragDirections.Vertical;
		barra.returnToInitialPosition = false;
		GameTests.Play ("drag barra 20,700");
		Assert.Equal (x, At ("barra").x);
		Assert.True (At ("barra").y > 3);

		GameTests.Play ("drag ficha 300,500", "wait 1");
		Near (new Vector3 (0.95f, 1.25f, 0), At ("ficha"));
	}

	[Fact]
	public void ProccessTouchesDragsOnlyFromWithinItsRectangle () {
		DraggableObject ficha = GameTests.Named ("ficha").GetComponent<DraggableObject> ();
		// Both touches move by the same 60,100 offset. Only the start differs, 275 here and 265
		// below, and only the second one moves ficha.
		ficha.proccessTouches (new Touch { phase = TouchPhase.Began, position = new Vector2 (275, 400) });
		ficha.proccessTouches (new Touch { phase = TouchPhase.Moved, position = new Vector2 (335, 500) });
		Near (new Vector3 (0, 0, 0), At ("ficha"));
		// Ends the first touch before the second one begins.
		ficha.proccessTouches (new Touch { phase = TouchPhase.Ended, position = new Vector2 (335, 500) });

		ficha.proccessTouches (new Touch { phase = TouchPhase.Began, position = new Vector2 (265, 400) });
		ficha.proccessTouches (new Touch { phase = TouchPhase.Moved, position = new Vector2 (325, 500) });
		Near (new Vector3 (0.95f, 1.25f, 0), At ("ficha"));
	}

	[Fact]
	public void StopsPutAnObjectPushedPastTheMarkerBackOnIt () {
		GameTests.Play ("drag ficha 80,500");
		Near (new Vector3 (-2, 1.25f, 0), At ("ficha"));
		GameTests.Play ("drag ficha 300,200");
		Near (new Vector3 (0.95f, -2, 0), At ("ficha"));

		StopATXPosition stopX = GameTests.Named ("ficha").GetComponent<StopATXPosition> ();
		StopATYPosition stopY = GameTests.Named ("ficha").GetComponent<StopATYPosition> ();
		// The next drags run with changed freeze flags and expect the object held at x -2 or y -2.
		stopX.freezeLeft = false;
		stopX.freezeRight = true;
		stopY.freezeUp = false;
		GameTests.Play ("drag ficha 400,300");
		Near (new Vector3 (-2, -1.25f, 0), At ("ficha"));
		stopX.freezeRight = false;
		stopY.freezeDown = true;
		GameTests.Play ("drag ficha 180,600");
		Near (new Vector3 (-0.95f, -2, 0), At ("ficha"));
	}
}
