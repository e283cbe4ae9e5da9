/*
 * Runs a scene that first collects a new doll's type, name, gender, reason and avatar, and then
 * switches to a play view, saving each entry to numbered PlayerPrefs slots. Awake finds and hides
 * the play objects and sizes the GUI styles from the screen height. If a session number is already
 * stored, it resumes that slot instead of showing the form. The selection methods keep typeVudu,
 * gender and personaje in step with which character group and highlight objects are visible, and
 * iniciarJuego validates and saves them. While playing, Update watches the shared "currentPoints"
 * preference and copies any change into the active slot.
 */
using UnityEngine;
using System;

public class GameScript : MonoBehaviour {

	/// <summary>
	/// Awake overwrites font size, colour, weight and alignment of these styles, so those Inspector
	/// settings are replaced at runtime.
	/// </summary>
	public GUIStyle title, subTitle, text, inputText;
	public GUIStyle subTitleActive, textActive;

	private string textureNameScroll;
	private Texture2D textureLoadScroll;

	public GUIStyle inputTxtStyle;

	/// <summary>
	/// Awake reassigns Datos, Juego and Modal with GameObject.Find, so the scene objects of those
	/// names win over Inspector values. OnGUI draws the form only while Datos is active and the
	/// doll's name only while Juego is active.
	/// </summary>
	public GameObject btnAmor, btnOdio, btnSexo, Datos, Juego, Modal;
	public GameObject personajesMasculinoLukumi, personajesFemeninoLukumi, personajesMasculinoConga, personajesFemeninoConga;
	public GameObject listaMagiaConga, listaMagiaLukumi;
	/// <summary>
	/// One highlight object per avatar code: l or c, then m or f, then 1 to 5. seleccionarPersonaje
	/// turns on the one matching its code.
	/// </summary>
	public GameObject pactivolm1, pactivolm2, pactivolm3, pactivolm4, pactivolm5;
	public GameObject pactivolf1, pactivolf2, pactivolf3, pactivolf4, pactivolf5;
	public GameObject pactivocm1, pactivocm2, pactivocm3, pactivocm4, pactivocm5;
	public GameObject pactivocf1, pactivocf2, pactivocf3, pactivocf4, pactivocf5;

	/// <summary>
	/// These are the play-view models. iniciarJuego maps each avatar code to one of these six.
	/// </summary>
	private GameObject char1, char2, char3, char4, char5, char6;

	/// <summary>
	/// "amor" pairs with the Conga characters and magic list, and any other value with Lukumi. The
	/// default matches textActiveAmor starting true.
	/// </summary>
	public string typeVudu = "amor";

	private string nombrePersonaje = string.Empty;
	private string gender = "hombre";
	private string motivo = string.Empty;

	/// <summary>
	/// This holds the avatar code. Empty means no avatar is picked, which blocks starting a new
	/// game.
	/// </summary>
	private string personaje = string.Empty;

	/// <summary>
	/// These choose which header pair is drawn in the yellow styles. selectType sets exactly one of
	/// them true.
	/// </summary>
	private bool textActiveAmor = true;
	private bool textActiveOdio;

	/// <summary>
	/// While true, OnGUI hides the form so the modal text is not drawn over the fields. Only
	/// closeModal clears it.
	/// </summary>
	private bool isModal;

	public int currentSlotNumber;
	/// <summary>
	/// This mirrors the "currentPoints" value last written to the slot. Update compares the
	/// preference against it every frame.
	/// </summary>
	public float currentSlotPoints;
	public DateTime lastMagicDate;

	void Awake () {

		// Both are zeroed together so Update sees them equal and writes nothing until the points
		// change. On resume, iniciarJuego replaces both with the slot's value.
		currentSlotPoints = 0;
		PlayerPrefs.SetFloat ("currentPoints", 0);

		// GameObject.Find returns only active objects, so char1 to char6 must be active in the
		// scene. They are hidden right after and shown later by avatar code.
		char1 = GameObject.Find ("char1");
		char2 = GameObject.Find ("char2");
		char3 = GameObject.Find ("char3");
		char4 = GameObject.Find ("char4");
		char5 = GameObject.Find ("char5");
		char6 = GameObject.Find ("char6");

		char1.SetActive (false);
		char2.SetActive (false);
		char3.SetActive (false);
		char4.SetActive (false);
		char5.SetActive (false);
		char6.SetActive (false);


		// Example: Screen.height = 1080 gives title 72, subTitle 36, subTitleActive 54, and 30 for
		// text, textActive and the input style (1080 / 35 is integer-divided to 30).
		title.fontSize = Screen.height / 15;
		title.wordWrap = true;
		title.normal.textColor = Color.white;
		title.fontStyle = FontStyle.Bold;
		title.alignment = TextAnchor.MiddleCenter;

		subTitle.fontSize = Screen.height / 30;
		subTitle.wordWrap = true;
		subTitle.normal.textColor = Color.white;
		subTitle.fontStyle = FontStyle.Bold;
		subTitle.alignment = TextAnchor.MiddleCenter;

		subTitleActive.fontSize = Screen.height / 20;
		subTitleActive.wordWrap = true;
		subTitleActive.normal.textColor = Color.yellow;
		subTitleActive.fontStyle = FontStyle.Bold;
		subTitleActive.alignment = TextAnchor.MiddleCenter;

		text.fontSize = Screen.height / 35;
		text.wordWrap = true;
		text.normal.textColor = Color.white;
		text.fontStyle = FontStyle.Normal;
		text.alignment = TextAnchor.MiddleLeft;

		textActive.fontSize = Screen.height / 35;
		textActive.wordWrap = true;
		textActive.normal.textColor = Color.yellow;
		textActive.fontStyle = FontStyle.Normal;
		textActive.alignment = TextAnchor.MiddleLeft;

		textureNameScroll = "Sprites/bg-modal3";
		// This image is drawn behind both text fields. Resources.Load returns null if no texture
		// exists at that path.
		textureLoadScroll = (Texture2D)Resources.Load(textureNameScroll, typeof(Texture2D));

		inputTxtStyle.fontSize = Screen.height / 35;
		inputTxtStyle.normal.background = textureLoadScroll;
		inputTxtStyle.normal.textColor = Color.white;

		// These must be found before the resume call below, because iniciarJuego toggles them.
		Datos = GameObject.Find ("Datos");
		Juego = GameObject.Find ("Juego");
		Modal = GameObject.Find ("Modal");

		Juego.SetActive (false);
		Modal.SetActive (false);

		// GetInt returns 0 for a missing key, so a first run shows the form. A non-zero value, set
		// by guardarJuegoInicio and cleared by returnToHome, skips straight to that slot.
		if (PlayerPrefs.GetInt ("sessionNumber") != 0) {

			iniciarJuego ();

		}

	}

	void Start () {
	}

	void Update () {

		// When the preference differs from the mirror, the slot's saved points are updated.
		// guardarJuegoContinuo then makes them equal, so each change is written once.
		if (PlayerPrefs.GetFloat ("currentPoints") != currentSlotPoints) {
			
			guardarJuegoContinuo ();
			
		}


	
	}

	void OnGUI() {



		// Rects are fractions of the screen. On 1920x1080 the Nombre field starts at x 768, y 378
		// and is 921.6 wide and 54 high.
		if (Datos.activeSelf && !isModal) {

			GUI.Label(new Rect(Screen.width * 0f , Screen.height * 0.03f, Screen.width * 0.99f, Screen.height / 25), "Atrapa un alma", title);


			// The Conga/Amor pair turns yellow when the amor type is chosen. The Lukumi/Odio pair
			// below mirrors this.
			if (textActiveAmor) {
				GUI.Label(new Rect(Screen.width * 0.1f , Screen.height * 0.17f, Screen.width * 0.3f, Screen.height / 25), "Conga", subTitleActive);
				GUI.Label(new Rect (Screen.width * 0.265f, Screen.height * 0.215f, Screen.width * 0.2f, Screen.height / 25), "Amor", textActive);
			} else {
				GUI.Label(new Rect(Screen.width * 0.1f , Screen.height * 0.17f, Screen.width * 0.3f, Screen.height / 25), "Conga", subTitle);
				GUI.Label(new Rect (Screen.width * 0.265f, Screen.height * 0.215f, Screen.width * 0.2f, Screen.height / 25), "Amor", text);
			}

			if (textActiveOdio) {
				GUI.Label(new Rect(Screen.width * 0.595f , Screen.height * 0.17f, Screen.width * 0.3f, Screen.height / 25), "Lukumi", subTitleActive);
				GUI.Label(new Rect (Screen.width * 0.645f, Screen.height * 0.215f, Screen.width * 0.2f, Screen.height / 25), "Odio", textActive);
			} else {
				GUI.Label(new Rect(Screen.width * 0.595f , Screen.height * 0.17f, Screen.width * 0.3f, Screen.height / 25), "Lukumi", subTitle);
				GUI.Label(new Rect (Screen.width * 0.645f, Screen.height * 0.215f, Screen.width * 0.2f, Screen.height / 25), "Odio", text);
			}
				



			GUI.Label(new Rect(Screen.width * 0.1f , Screen.height * 0.35f, Screen.width * 0.3f, Screen.height / 25), "Nombre", subTitle);

			// Both text fields cap input at 15 characters.
			nombrePersonaje = GUI.TextField (new Rect(Screen.width * 0.4f , Screen.height * 0.35f, Screen.width * 0.48f, Screen.height / 20), nombrePersonaje, 15, inputTxtStyle);

			GUI.Label(new Rect(Screen.width * 0.1f , Screen.height * 0.43f, Screen.width * 0.2f, Screen.height / 25), "Sexo", subTitle);
			// These are only labels. The actual choice comes from selectGender, which swaps the
			// check sprites on scene objects.
			GUI.Label(new Rect(Screen.width * 0.48f , Screen.height * 0.445f, Screen.width * 0.2f, Screen.height / 25), "Hombre", text);
			GUI.Label(new Rect(Screen.width * 0.78f , Screen.height * 0.445f, Screen.width * 0.2f, Screen.height / 25), "Mujer", text);

			GUI.Label(new Rect(Screen.width * 0.11f , Screen.height * 0.51f, Screen.width * 0.25f, Screen.height / 25), "Motivo", subTitle);

			motivo = GUI.TextField (new Rect(Screen.width * 0.13f , Screen.height * 0.56f, Screen.width * 0.745f, Screen.height / 20), motivo, 15, inputTxtStyle);

		}

		// The modal message is drawn regardless of Datos, over whatever sprites the Modal object
		// shows.
		if (Modal.activeSelf) {

			GUI.Label(new Rect(Screen.width * 0.18f , Screen.height * 0.48f, Screen.width * 0.7f, Screen.height / 25), "Debes escribir el nombre del muñeco, el motivo y seleccionar un avatar para continuar", text);
		}

		if (Juego.activeSelf) {
			
			// Once playing, the doll's name is shown as the heading.
			GUI.Label(new Rect(Screen.width * 0f , Screen.height * 0.018f, Screen.width * 0.99f, Screen.height / 15), nombrePersonaje, title);

		}

	}

	/// <summary>
	/// The group is switched before highlights are cleared, because limpiarSeleccionPersonaje
	/// decides what to clear from which group is active. Any value other than "amor" picks the Odio
	/// labels, but cambiarPersonajes reacts only to "amor" and "odio".
	/// </summary>
	void selectType(string type) {

		typeVudu = type;

		if (typeVudu == "amor") {
			textActiveAmor = true;
			textActiveOdio = false;
			cambiarPersonajes (typeVudu, gender);
		} else {
			textActiveAmor = false;
			textActiveOdio = true;
			cambiarPersonajes (typeVudu, gender);

		}

		// A previous avatar code belongs to the old group, so it is dropped, forcing a new pick
		// before starting.
		personaje = string.Empty;

		limpiarSeleccionPersonaje ();

	}

	/// <summary>
	/// The chosen option gets check_1 and the other gets check_2. Any value other than "hombre"
	/// marks Mujer, but cambiarPersonajes recognises only "hombre" and "mujer".
	/// </summary>
	void selectGender(string tmpgender) {

		gender = tmpgender;

		if (gender == "hombre") {

			GameObject.Find("BGroundSexoHombre").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/check_1");
			GameObject.Find("BGroundSexoMujer").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/check_2");
			cambiarPersonajes (typeVudu, gender);
		} else {
			GameObject.Find("BGroundSexoHombre").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/check_2");
			GameObject.Find("BGroundSexoMujer").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/check_1");
			cambiarPersonajes (typeVudu, gender);
		}

		// Only the code is cleared here; no highlight objects are switched off in this method.
		personaje = string.Empty;

	}

	/// <summary>
	/// The code is stored even if no case matches. In that event no highlight of the visible group
	/// changes after the others are cleared.
	/// </summary>
	void seleccionarPersonaje(string type) {

		personaje = type;

		limpiarSeleccionPersonaje();

		// Each case lights one highlight and turns off the other four of its group. Together with
		// the clear above, one highlight stays on when the code's group is visible.
		switch (type) {

			case "lm1":
				pactivolm1.SetActive (true);
				pactivolm2.SetActive (false);
				pactivolm3.SetActive (false);
				pactivolm4.SetActive (false);
				pactivolm5.SetActive (false);
				break;

			case "lm2":
				pactivolm2.SetActive (true);
				pactivolm1.SetActive (false);
				pactivolm3.SetActive (false);
				pactivolm4.SetActive (false);
				pactivolm5.SetActive (false);
				break;

			case "lm3":
				pactivolm3.SetActive (true);
				pactivolm2.SetActive (false);
				pactivolm1.SetActive (false);
				pactivolm4.SetActive (false);
				pactivolm5.SetActive (false);
				break;

			case "lm4":
				pactivolm4.SetActive (true);
				pactivolm2.SetActive (false);
				pactivolm1.SetActive (false);
				pactivolm3.SetActive (false);
				pactivolm5.SetActive (false);
				break;

			case "lm5":
				pactivolm5.SetActive (true);
				pactivolm2.SetActive (false);
				pactivolm1.SetActive (false);
				pactivolm3.SetActive (false);
				pactivolm4.SetActive (false);
				break;


			case "lf1":
				pactivolf1.SetActive (true);
				pactivolf2.SetActive (false);
				pactivolf3.SetActive (false);
				pactivolf4.SetActive (false);
				pactivolf5.SetActive (false);
				break;

			case "lf2":
				pactivolf2.SetActive (true);
				pactivolf1.SetActive (false);
				pactivolf3.SetActive (false);
				pactivolf4.SetActive (false);
				pactivolf5.SetActive (false);
				break;

			case "lf3":
				pactivolf3.SetActive (true);
				pactivolf2.SetActive (false);
				pactivolf1.SetActive (false);
				pactivolf4.SetActive (false);
				pactivolf5.SetActive (false);
				break;

			case "lf4":
				pactivolf4.SetActive (true);
				pactivolf2.SetActive (false);
				pactivolf1.SetActive (false);
				pactivolf3.SetActive (false);
				pactivolf5.SetActive (false);
				break;

			case "lf5":
				pactivolf5.SetActive (true);
				pactivolf2.SetActive (false);
				pactivolf1.SetActive (false);
				pactivolf3.SetActive (false);
				pactivolf4.SetActive (false);
				break;


			case "cm1":
				pactivocm1.SetActive (true);
				pactivocm2.SetActive (false);
				pactivocm3.SetActive (false);
				pactivocm4.SetActive (false);
				pactivocm5.SetActive (false);
				break;

			case "cm2":
				pactivocm2.SetActive (true);
				pactivocm1.SetActive (false);
				pactivocm3.SetActive (false);
				pactivocm4.SetActive (false);
				pactivocm5.SetActive (false);
				break;

			case "cm3":
				pactivocm3.SetActive (true);
				pactivocm2.SetActive (false);
				pactivocm1.SetActive (false);
				pactivocm4.SetActive (false);
				pactivocm5.SetActive (false);
				break;

			case "cm4":
				pactivocm4.SetActive (true);
				pactivocm2.SetActive (false);
				pactivocm1.SetActive (false);
				pactivocm3.SetActive (false);
				pactivocm5.SetActive (false);
				break;

			case "cm5":
				pactivocm5.SetActive (true);
				pactivocm2.SetActive (false);
				pactivocm1.SetActive (false);
				pactivocm3.SetActive (false);
				pactivocm4.SetActive (false);
				break;


			case "cf1":
				pactivocf1.SetActive (true);
				pactivocf2.SetActive (false);
				pactivocf3.SetActive (false);
				pactivocf4.SetActive (false);
				pactivocf5.SetActive (false);
				break;

			case "cf2":
				pactivocf2.SetActive (true);
				pactivocf1.SetActive (false);
				pactivocf3.SetActive (false);
				pactivocf4.SetActive (false);
				pactivocf5.SetActive (false);
				break;

			case "cf3":
				pactivocf3.SetActive (true);
				pactivocf1.SetActive (false);
				pactivocf2.SetActive (false);
				pactivocf4.SetActive (false);
				pactivocf5.SetActive (false);
				break;

			case "cf4":
				pactivocf4.SetActive (true);
				pactivocf1.SetActive (false);
				pactivocf2.SetActive (false);
				pactivocf3.SetActive (false);
				pactivocf5.SetActive (false);
				break;

			case "cf5":
				pactivocf5.SetActive (true);
				pactivocf1.SetActive (false);
				pactivocf2.SetActive (false);
				pactivocf3.SetActive (false);
				pactivocf4.SetActive (false);
				break;



		}

	}

	/// <summary>
	/// This turns off the highlights of the three groups that are not visible, leaving the visible
	/// group's highlights to seleccionarPersonaje. If several groups were active, each one's branch
	/// runs.
	/// </summary>
	void limpiarSeleccionPersonaje() {

		if (personajesMasculinoLukumi.activeSelf) {

			pactivolf1.SetActive (false);
			pactivolf2.SetActive (false);
			pactivolf3.SetActive (false);
			pactivolf4.SetActive (false);
			pactivolf5.SetActive (false);

			pactivocf1.SetActive (false);
			pactivocf2.SetActive (false);
			pactivocf3.SetActive (false);
			pactivocf4.SetActive (false);
			pactivocf5.SetActive (false);

			pactivocm1.SetActive (false);
			pactivocm2.SetActive (false);
			pactivocm3.SetActive (false);
			pactivocm4.SetActive (false);
			pactivocm5.SetActive (false);

		}

		if (personajesFemeninoLukumi.activeSelf) {

			pactivolm1.SetActive (false);
			pactivolm2.SetActive (false);
			pactivolm3.SetActive (false);
			pactivolm4.SetActive (false);
			pactivolm5.SetActive (false);

			pactivocf1.SetActive (false);
			pactivocf2.SetActive (false);
			pactivocf3.SetActive (false);
			pactivocf4.SetActive (false);
			pactivocf5.SetActive (false);

			pactivocm1.SetActive (false);
			pactivocm2.SetActive (false);
			pactivocm3.SetActive (false);
			pactivocm4.SetActive (false);
			pactivocm5.SetActive (false);

		}

		if (personajesMasculinoConga.activeSelf) {

			pactivolf1.SetActive (false);
			pactivolf2.SetActive (false);
			pactivolf3.SetActive (false);
			pactivolf4.SetActive (false);
			pactivolf5.SetActive (false);

			pactivolm1.SetActive (false);
			pactivolm2.SetActive (false);
			pactivolm3.SetActive (false);
			pactivolm4.SetActive (false);
			pactivolm5.SetActive (false);

			pactivocf1.SetActive (false);
			pactivocf2.SetActive (false);
			pactivocf3.SetActive (false);
			pactivocf4.SetActive (false);
			pactivocf5.SetActive (false);

		}

		if (personajesFemeninoConga.activeSelf) {

			pactivolf1.SetActive (false);
			pactivolf2.SetActive (false);
			pactivolf3.SetActive (false);
			pactivolf4.SetActive (false);
			pactivolf5.SetActive (false);

			pactivolm1.SetActive (false);
			pactivolm2.SetActive (false);
			pactivolm3.SetActive (false);
			pactivolm4.SetActive (false);
			pactivolm5.SetActive (false);

			pactivocm1.SetActive (false);
			pactivocm2.SetActive (false);
			pactivocm3.SetActive (false);
			pactivocm4.SetActive (false);
			pactivocm5.SetActive (false);
			
		}
	}
	/// <summary>
	/// amor maps to Conga and odio to Lukumi; hombre picks the masculine group and mujer the
	/// feminine. A recognised pair leaves exactly one group visible, and any other pair leaves the
	/// groups untouched.
	/// </summary>
	void cambiarPersonajes(string type, string gender) {

		if (type == "amor" && gender == "hombre") {

			personajesFemeninoLukumi.SetActive(false);
			personajesMasculinoLukumi.SetActive(false);
			personajesFemeninoConga.SetActive(false);
			personajesMasculinoConga.SetActive(true);
		}

		if (type == "amor" && gender == "mujer") {

			personajesFemeninoLukumi.SetActive(false);
			personajesMasculinoLukumi.SetActive(false);
			personajesFemeninoConga.SetActive(true);
			personajesMasculinoConga.SetActive(false);
		}

		if (type == "odio" && gender == "hombre") {

			personajesFemeninoLukumi.SetActive(false);
			personajesMasculinoLukumi.SetActive(true);
			personajesFemeninoConga.SetActive(false);
			personajesMasculinoConga.SetActive(false);
		}

		if (type == "odio" && gender == "mujer") {

			personajesFemeninoLukumi.SetActive(true);
			personajesMasculinoLukumi.SetActive(false);
			personajesFemeninoConga.SetActive(false);
			personajesMasculinoConga.SetActive(false);
		}

	}

	/// <summary>
	/// With session 0 this validates and saves a new doll. Otherwise it reloads the stored slot
	/// into the fields and shows the play view.
	/// </summary>
	void iniciarJuego() {

		if (PlayerPrefs.GetInt ("sessionNumber") == 0) {


			// All three are required. If any is missing, the modal opens and the form stays in
			// place.
			if (personaje != string.Empty && nombrePersonaje != string.Empty && motivo != string.Empty) {

				// This zeroes the points before guardarJuegoInicio reads "currentPoints", so the
				// new slot starts at 0.
				PlayerPrefs.SetFloat ("currentPoints", 0);

				Datos.SetActive(false);

				Juego.SetActive (true);

				// After this call sessionNumber holds the new slot index, so the next Awake
				// resumes it.
				guardarJuegoInicio ();

				if (typeVudu == "amor") {
					listaMagiaConga.SetActive (true);
					listaMagiaLukumi.SetActive (false);	
				} else {
					listaMagiaConga.SetActive (false);
					listaMagiaLukumi.SetActive (true);	
				}


				// Only gender and number matter. Numbers 1 and 4 share a model, as do 2 and 5, and
				// 3 has its own. m uses char1 to char3 and f uses char4 to char6, alike for l and
				// c. For example, "cf5" shows char5. An unknown code shows no model.
				switch (personaje) {

				case "lm4":
				case "lm1":
					char1.SetActive (true);
					break;
				case "lm5":
				case "lm2":
					char2.SetActive (true);
					break;
				case "lm3":
					char3.SetActive (true);
					break;
				case "lf4":
				case "lf1":
					char4.SetActive (true);
					break;
				case "lf5":
				case "lf2":
					char5.SetActive (true);
					break;
				case "lf3":
					char6.SetActive (true);
					break;
				case "cm4":
				case "cm1":
					char1.SetActive (true);
					break;
				case "cm5":
				case "cm2":
					char2.SetActive (true);
					break;
				case "cm3":
					char3.SetActive (true);
					break;
				case "cf4":
				case "cf1":
					char4.SetActive (true);
					break;
				case "cf5":
				case "cf2":
					char5.SetActive (true);
					break;
				case "cf3":
					char6.SetActive (true);
					break;
				}

			} else {
				isModal = true;
				Modal.SetActive (true);
			}

		} else {

			// Every field is read from keys suffixed with the stored slot, e.g. session 3 reads
			// avatarName_3.
			nombrePersonaje = PlayerPrefs.GetString("avatarName_" + PlayerPrefs.GetInt("sessionNumber"));
			personaje = PlayerPrefs.GetString ("avatarChar_" + PlayerPrefs.GetInt ("sessionNumber"));
			typeVudu = PlayerPrefs.GetString ("avatarType_" + PlayerPrefs.GetInt ("sessionNumber"));
			gender = PlayerPrefs.GetString ("avatarGender_" + PlayerPrefs.GetInt ("sessionNumber"));
			motivo = PlayerPrefs.GetString ("avatarReason_" + PlayerPrefs.GetInt ("sessionNumber"));

			currentSlotPoints = PlayerPrefs.GetFloat ("avatarPoints_" + PlayerPrefs.GetInt ("sessionNumber"));
			currentSlotNumber = PlayerPrefs.GetInt ("sessionNumber");
			// avatarTime_n was written with DateTime.ToString and is parsed back with
			// Convert.ToDateTime; both use the current culture.
			lastMagicDate = Convert.ToDateTime (PlayerPrefs.GetString ("avatarTime_" + PlayerPrefs.GetInt ("sessionNumber")));

			// Setting the preference to the mirror's value keeps Update from rewriting the slot
			// straight away.
			PlayerPrefs.SetFloat ("currentPoints", currentSlotPoints);

			Datos.SetActive(false);

			Juego.SetActive (true);

			if (typeVudu == "amor") {
				listaMagiaConga.SetActive (true);
				listaMagiaLukumi.SetActive (false);	
			} else {
				listaMagiaConga.SetActive (false);
				listaMagiaLukumi.SetActive (true);	
			}


			switch (personaje) {

			case "lm4":
			case "lm1":
				char1.SetActive (true);
				break;
			case "lm5":
			case "lm2":
				char2.SetActive (true);
				break;
			case "lm3":
				char3.SetActive (true);
				break;
			case "lf4":
			case "lf1":
				char4.SetActive (true);
				break;
			case "lf5":
			case "lf2":
				char5.SetActive (true);
				break;
			case "lf3":
				char6.SetActive (true);
				break;
			case "cm4":
			case "cm1":
				char1.SetActive (true);
				break;
			case "cm5":
			case "cm2":
				char2.SetActive (true);
				break;
			case "cm3":
				char3.SetActive (true);
				break;
			case "cf4":
			case "cf1":
				char4.SetActive (true);
				break;
			case "cf5":
			case "cf2":
				char5.SetActive (true);
				break;
			case "cf3":
				char6.SetActive (true);
				break;
			}

			// From 1 point upward, both magic lists stay hidden on resume.
			if (currentSlotPoints >= 1) {
				listaMagiaConga.SetActive (false);
				listaMagiaLukumi.SetActive (false);
			}
			

		}


	}
	
	/// <summary>
	/// The form reappears with the name, reason and avatar the user already entered.
	/// </summary>
	void closeModal() {
		
		isModal = false;
		
		Modal.SetActive(false);
		
	}

	/// <summary>
	/// This scans slots 1 to 998 for the first one whose avatarSlot_i is empty (GetString returns
	/// "" for a missing key) and writes every field there. If none is free, nothing is written and
	/// the session number is left as it was.
	/// </summary>
	void guardarJuegoInicio () {

		for (int i = 1; i < 999; i++) {
		
			if (PlayerPrefs.GetString ("avatarSlot_" + i) == string.Empty) {

				currentSlotPoints = PlayerPrefs.GetFloat ("currentPoints");

				PlayerPrefs.SetString ("avatarSlot_" + i, "save_" + i);
				PlayerPrefs.SetString ("avatarName_" + i, nombrePersonaje);
				PlayerPrefs.SetString ("avatarChar_" + i, personaje);
				PlayerPrefs.SetString ("avatarType_" + i, typeVudu);
				PlayerPrefs.SetString ("avatarGender_" + i, gender);
				PlayerPrefs.SetString ("avatarReason_" + i, motivo);
				PlayerPrefs.SetFloat ("avatarPoints_" + i, currentSlotPoints);
				// The stored time is one day before creation. lastMagicDate goes through the same
				// string form, so it matches what a later resume parses.
				PlayerPrefs.SetString ("avatarTime_" + i, System.DateTime.Now.AddDays(-1).ToString());

				lastMagicDate = Convert.ToDateTime (System.DateTime.Now.AddDays(-1).ToString());
				
				currentSlotNumber = i;
				// Storing the slot as the active session lets Awake resume it after a reload.
				PlayerPrefs.SetInt ("sessionNumber", i);
				
				break;
			}


		}
		
	}
	
	/// <summary>
	/// The mirror is updated first so Update's comparison becomes equal. Then the value is written
	/// under the current slot number.
	/// </summary>
	void guardarJuegoContinuo () {
		
		currentSlotPoints = PlayerPrefs.GetFloat ("currentPoints");

		PlayerPrefs.SetFloat ("avatarPoints_" + currentSlotNumber, currentSlotPoints);
		
	}

	/// <summary>
	/// Session 0 makes the next scene load show the form instead of resuming. The scene is then
	/// loaded by name.
	/// </summary>
	void returnToHome() {

		PlayerPrefs.SetInt ("sessionNumber", 0);
		Application.LoadLevel ("Scene1");

	}
	
}
