// The scenes that Unity would load from scene files, built in code: the host's part, not the game's.
// World units; the camera shows x -3.8..3.8 and y -5..5 once CameraScaleScript has set its projection.
using System.Reflection;
using UnityEngine;

public static class Scenes {

	static readonly string[] avatarGroups = { "personajesMasculinoConga", "personajesFemeninoConga", "personajesMasculinoLukumi", "personajesFemeninoLukumi" };
	static readonly string[] avatarCodes = { "cm", "cf", "lm", "lf" };
	static readonly float[] row = { -3f, -1.5f, 0f, 1.5f, 3f };
	static Camera cam;
	static Transform scripts;

	// The game: the data screen (Datos), its modal message (Modal) and the game screen (Juego).
	public static void Scene1 () {
		cam = MainCamera ();
		scripts = Make ("Scripts", null, 0, 0).transform;
		GameScript game = scripts.gameObject.AddComponent<GameScript> ();

		Transform datos = Make ("Datos", null, 0, 0).transform;
		Button ("btnAmor", datos, -1.9f, 2.8f, 2f, 0.8f, "selectType", "amor");
		Button ("btnOdio", datos, 1.9f, 2.8f, 2f, 0.8f, "selectType", "odio");
		Button ("BGroundSexoHombre", datos, 1.2f, 0.4f, 0.6f, 0.6f, "selectGender", "hombre").AddComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprites/check_1");
		Button ("BGroundSexoMujer", datos, 3.3f, 0.4f, 0.6f, 0.6f, "selectGender", "mujer").AddComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprites/check_2");
		for (int g = 0; g < avatarGroups.Length; g++) {
			GameObject group = Make (avatarGroups[g], datos, 0, 0);
			for (int i = 0; i < row.Length; i++) {
				string code = avatarCodes[g] + (i + 1);
				Button (code, group.transform, row[i], -2.2f, 1.2f, 1.2f, "seleccionarPersonaje", code);
				Make ("pactivo" + code, group.transform, row[i], -3.1f).SetActive (false);
			}
			group.SetActive (g == 0);
		}
		Label (Button ("btnIniciar", datos, 0, -4.2f, 2.4f, 0.8f, "iniciarJuego", null), "Iniciar");

		Transform modal = Make ("Modal", null, 0, 0).transform;
		Label (Button ("btnCerrar", modal, 0, -0.8f, 1.6f, 0.6f, "closeModal", null), "Cerrar");

		Transform juego = Make ("Juego", null, 0, 0).transform;
		for (int i = 1; i <= 6; i++) {
			GameObject doll = Make ("char" + i, juego, 0, 0.2f);
			doll.AddComponent<Animator> ();
			doll.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 3);
			doll.AddComponent<CharacterScript> ();
		}
		Transform conga = Make ("listaMagiaConga", juego, 0, 0).transform;
		Transform lukumi = Make ("listaMagiaLukumi", juego, 0, 0).transform;
		for (int i = 0; i < row.Length; i++) {
			Magic ("magiac" + (i + 1), conga, row[i], -2.4f);
			Magic ("magial" + (i + 1), lukumi, row[i], -2.4f);
		}
		Magic ("magiac6", juego, 0, 3f);
		Magic ("magial6", juego, 0, 3f);
		Make ("magiac6BG", juego, -2.4f, 3f);
		Make ("magial6BG", juego, -2.4f, 3f);
		Make ("destello", juego, 2.4f, 3f);
		Make ("laterMsg", juego, 0, -3.2f);
		Label (Button ("btnHome", juego, -3.2f, 4.4f, 0.8f, 0.8f, "returnToHome", null), "Inicio");

		// The inspector's links: each public GameObject field of GameScript to the object of its name.
		foreach (FieldInfo f in typeof(GameScript).GetFields ())
			if (f.FieldType == typeof(GameObject)) f.SetValue (game, Engine.objects.Find (o => o.name == f.Name));
	}

	// The touch components: ficha, held by the stops at the markers topeX and topeY, and barra, that slides back.
	public static void Touch () {
		cam = MainCamera ();
		GameObject ficha = Make ("ficha", null, 0, 0);
		DraggableObject d = Draggable (ficha, 1, 1, AllowedDragDirections.Free, false);
		d.objectWidth = 60;
		d.objectHeight = 80;
		ficha.AddComponent<StopATXPosition> ().positionToMaintain = Make ("topeX", null, -2, 0).transform;
		ficha.AddComponent<StopATYPosition> ().positionToMaintain = Make ("topeY", null, 0, -2).transform;
		Draggable (Make ("barra", null, 0, 3), 3, 0.5f, AllowedDragDirections.Horizontal, true);
	}

	static DraggableObject Draggable (GameObject o, float width, float height, AllowedDragDirections direction, bool returns) {
		DraggableObject d = o.AddComponent<DraggableObject> ();
		d.co = o.AddComponent<BoxCollider> ();
		d.co.size = new Vector3 (width, height, 1);
		d.mainCam = cam;
		d.direction = direction;
		d.returnToInitialPosition = returns;
		return d;
	}

	static Camera MainCamera () {
		GameObject o = Make ("Main Camera", null, 0, 0, -10);
		o.AddComponent<CameraScaleScript> ();
		return o.AddComponent<Camera> ();
	}

	static GameObject Make (string name, Transform parent, float x, float y, float z = 0) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	// A button of that size that sends the function (with the parameter, if any) to GameScript.
	static GameObject Button (string name, Transform parent, float x, float y, float width, float height, string function, string param) {
		GameObject o = Make (name, parent, x, y);
		o.AddComponent<BoxCollider> ().size = new Vector3 (width, height, 1);
		ButtonScript b = o.AddComponent<ButtonScript> ();
		b.c = cam;
		b.objectToNotify = scripts;
		b.functionTocall = function;
		b.sendParam = param != null;
		b.paramToSend = param;
		return o;
	}

	static void Label (GameObject button, string text) {
		ButtonScript b = button.GetComponent<ButtonScript> ();
		b.labelText = text;
		b.theLabel = button.AddComponent<TextMesh> ();
		b.labelRenderer = button.AddComponent<Renderer> ();
	}

	// A magic item, dragged in front of the doll (z -9) and back to where it starts.
	static void Magic (string name, Transform parent, float x, float y) {
		GameObject o = Make (name, parent, x, y, -9);
		o.AddComponent<BoxCollider> ();
		o.AddComponent<BoxCollider2D> ();
		DragDropScript d = o.AddComponent<DragDropScript> ();
		d.startX = x;
		d.startY = y;
	}
}
