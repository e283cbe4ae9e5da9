// The game in scene Scene1, played through the example's commands as standard input plays them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new instance, so the constructor relaunches Scene1 before every test; parallel
/// runs are turned off because Engine, GUI, Screen and PlayerPrefs keep their state in static
/// fields.
/// </summary>
public class GameTests {
	/// <summary>
	/// GetTempFileName creates an empty file, so PlayerPrefs.Open reads no lines and each test
	/// starts with no saved doll.
	/// </summary>
	readonly string prefs = Path.GetTempFileName ();

	public GameTests () {
		Player.Launch (prefs, "Scene1");
	}

	/// <summary>
	/// Each command must print nothing, so an unknown command, an inactive or missing name, or a
	/// text field that is not on screen fails the test there.
	/// </summary>
	internal static void Play (params string[] commands) {
		foreach (string command in commands)
			Assert.Equal ("", Player.Command (command));
	}

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects, which lets tests assert activeSelf
	/// false; it returns the first object with that name.
	/// </summary>
	internal static GameObject Named (string name) {
		return Engine.objects.Find (o => o.name == name);
	}

	/// <summary>
	/// Gives the object's screen point moved dx pixels to the right, as "x,y" text for a drag
	/// command; for btnOdio at world x 1.9 that is (1.9 + 3.8) / 7.6 * 480 = 360, plus dx.
	/// </summary>
	internal static string ScreenPoint (string name, float dx) {
		Vector3 p = Camera.main.WorldToScreenPoint (Named (name).transform.position);
		return (p.x + dx).ToString (CultureInfo.InvariantCulture) + "," + p.y.ToString (CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Null when nothing with that text was drawn in the last frame; SingleOrDefault throws if two
	/// drawn items share the text.
	/// </summary>
	static GUI.Drawn Drawn (string text) {
		return GUI.drawn.SingleOrDefault (d => d.text == text);
	}

	static string Sprite (string name) {
		return Named (name).GetComponent<SpriteRenderer> ().sprite.name;
	}

	/// <summary>
	/// A flag that was never set reads as false, through the Animator's TryGetValue.
	/// </summary>
	static bool Affected (string doll, int magic) {
		return Named (doll).GetComponent<Animator> ().GetBool ("isAffected" + magic);
	}

	/// <summary>
	/// Text fields are counted from 1 in the order they are drawn in a frame, so field 1 takes the
	/// name and field 2 the motive.
	/// </summary>
	internal static void MakeDoll (string kind, string avatar) {
		Play ("tap " + kind, "type 1 Juan", "type 2 venganza", "tap " + avatar, "tap btnIniciar");
	}

	/// <summary>
	/// Ten drags of a tenth each make a full bar; the one-second wait after each is needed because
	/// a second drag while the doll is still affected adds nothing.
	/// </summary>
	internal static void FillBar (string magic) {
		for (int i = 0; i < 10; i++) Play ("drag " + magic + " char1", "wait 1");
	}

	[Fact]
	public void KindOfSpellHighlightsItAndShowsItsAvatars () {
		Play ("tap btnOdio");
		Assert.Equal (Color.yellow, Drawn ("Lukumi").style.normal.textColor);
		Assert.NotEqual (Color.yellow, Drawn ("Conga").style.normal.textColor);
		Assert.True (Named ("personajesMasculinoLukumi").activeSelf);
		Assert.False (Named ("personajesMasculinoConga").activeSelf);

		Play ("tap btnAmor");
		Assert.Equal (Color.yellow, Drawn ("Amor").style.normal.textColor);
		Assert.True (Named ("personajesMasculinoConga").activeSelf);
		Assert.False (Named ("personajesMasculinoLukumi").activeSelf);
	}

	[Fact]
	public void SexSwapsTheChecksAndTheAvatars () {
		Play ("tap BGroundSexoMujer");
		Assert.Equal ("check_2", Sprite ("BGroundSexoHombre"));
		Assert.Equal ("check_1", Sprite ("BGroundSexoMujer"));
		Assert.True (Named ("personajesFemeninoConga").activeSelf);
		Assert.False (Named ("personajesMasculinoConga").activeSelf);

		Play ("tap btnOdio");
		Assert.True (Named ("personajesFemeninoLukumi").activeSelf);
		Play ("tap BGroundSexoHombre");
		Assert.Equal ("check_1", Sprite ("BGroundSexoHombre"));
		Assert.True (Named ("personajesMasculinoLukumi").activeSelf);
		Assert.False (Named ("personajesFemeninoLukumi").activeSelf);
	}

	[Fact]
	public void AvatarShowsOnlyItsHighlightUntilTheKindChanges () {
		Play ("tap cm1", "tap cm2");
		Assert.True (Named ("pactivocm2").activeSelf);
		Assert.False (Named ("pactivocm1").activeSelf);

		Play ("tap btnOdio");
		Assert.False (Named ("pactivocm2").activeSelf);
	}

	[Fact]
	public void NameAndMotiveTakeAtMostFifteenCharacters () {
		Play ("type 1 Juan Perez de la Rosa", "type 2 celos de su hermana");
		// The command is split into at most three words, so the spaces in the text are kept; "Juan
		// Perez de la Rosa" is cut to its first 15 characters, "Juan Perez de l".
		Assert.Equal (new[] { "Juan Perez de l", "celos de su her" }, GUI.drawn.Where (d => d.kind == "field").Select (d => d.text));
	}

	[Fact]
	public void StartAsksForWhatIsMissingThenOpensTheNewDoll () {
		// No avatar has been tapped yet, so starting opens the modal message and leaves the title
		// undrawn.
		Play ("type 1 Juan", "type 2 celos", "tap btnIniciar");
		Assert.True (Named ("Modal").activeSelf);
		Assert.NotNull (Drawn ("Debes escribir el nombre del muñeco, el motivo y seleccionar un avatar para continuar"));
		Assert.Null (Drawn ("Atrapa un alma"));
		Play ("tap btnCerrar");
		Assert.False (Named ("Modal").activeSelf);
		Assert.NotNull (Drawn ("Atrapa un alma"));

		Play ("tap cm2", "tap btnIniciar");
		Assert.Equal ("save_1", PlayerPrefs.GetString ("avatarSlot_1"));
		Assert.Equal ("Juan", PlayerPrefs.GetString ("avatarName_1"));
		Assert.Equal ("cm2", PlayerPrefs.GetString ("avatarChar_1"));
		Assert.False (Named ("Datos").activeSelf);
		Assert.NotNull (Drawn ("Juan"));
		Assert.True (Named ("listaMagiaConga").activeSelf);
		Assert.False (Named ("listaMagiaLukumi").activeSelf);
		Assert.True (Named ("char2").activeSelf);
		Assert.False (Named ("char1").activeSelf);

		Play ("tap btnHome", "tap BGroundSexoMujer", "tap cf4", "type 1 Ana", "type 2 celos", "tap btnIniciar");
		Assert.True (Named ("char4").activeSelf);
		// Launching again with the same prefs file must bring back the last doll saved, here the
		// fourth female Conga one.
		Player.Launch (prefs, "Scene1");
		Assert.True (Named ("char4").activeSelf);
	}

	[Fact]
	public void MagicOnTheDollAddsATenthAndAffectsItForOneSecond () {
		MakeDoll ("btnAmor", "cm1");
		Play ("drag magiac2 char1");
		// SetFloat writes with the "R" format, so the stored tenth reads back as exactly 0.1f.
		Assert.Equal (0.1f, PlayerPrefs.GetFloat ("avatarPoints_1"));
		Assert.True (Affected ("char1", 2));
		// After the finger lifts, the item is back at its start, row[1] = -1.5.
		Assert.Equal (-1.5f, Named ("magiac2").transform.position.x);
		Play ("drag magiac2 char1");
		Assert.Equal (0.1f, PlayerPrefs.GetFloat ("avatarPoints_1"));

		Play ("wait 1");
		Assert.False (Affected ("char1", 2));
		// Screen point (60, 400) is world (60 / 480 * 7.6 - 3.8, 0) = (-2.85, 0); the item's 1x1
		// box there does not reach char1's 2x3 box around (0, 0.2), so no point is added.
		Play ("drag magiac3 60,400");
		Assert.Equal (0.1f, PlayerPrefs.GetFloat ("avatarPoints_1"));
		Assert.False (Affected ("char1", 3));
	}

	[Fact]
	public void FullBarUnlocksTheFinalMagicAndItsRest () {
		MakeDoll ("btnOdio", "lm1");
		FillBar ("magial4");
		Assert.False (Named ("listaMagiaLukumi").activeSelf);
		Assert.True (Named ("magial6").activeSelf);
		Assert.True (Named ("destello").activeSelf);

		Play ("drag magial6 char1");
		Assert.True (Affected ("char1", 12));
		// The time is stored as DateTime text in the current culture and read back the same way;
		// it must lie within the last minute.
		Assert.InRange (DateTime.Now - Convert.ToDateTime (PlayerPrefs.GetString ("avatarTime_1")), TimeSpan.Zero, TimeSpan.FromMinutes (1));
		Assert.False (Named ("magial6").activeSelf);
		// A wait of 9 seconds is 450 frames of 0.02 s; the message is still hidden then and shows
		// after one more second.
		Play ("wait 9");
		Assert.False (Named ("laterMsg").activeSelf);
		Play ("wait 1");
		Assert.NotNull (Drawn ("Suficiente castigo por ahora, regresa en en 24 horas para un escarmiento mas severo"));
	}

	[Fact]
	public void RelaunchResumesTheSavedDoll () {
		MakeDoll ("btnOdio", "lm2");
		Play ("drag magial1 char2", "drag magial2 char2", "drag magial3 char2");
		Player.Launch (prefs, "Scene1");
		Assert.False (Named ("Datos").activeSelf);
		Assert.NotNull (Drawn ("Juan"));
		Assert.True (Named ("listaMagiaLukumi").activeSelf);
		Assert.True (Named ("char2").activeSelf);
		// Three magics give 0.3 of the bar; the last group drawn is expected to be 0.3 of 240
		// wide, to three decimal places.
		Assert.Equal (0.3f * 240, GUI.drawn.Last (d => d.kind == "group").rect.width, 3);
	}

	[Fact]
	public void ResumedFullBarRestsForADayAfterTheFinalMagic () {
		MakeDoll ("btnAmor", "cm1");
		FillBar ("magiac5");
		Play ("drag magiac6 char1");
		Player.Launch (prefs, "Scene1");
		Assert.NotNull (Drawn ("Suficiente amor por ahora, regresa en 24 horas para una dosis más de besos y caricias"));
		Assert.False (Named ("magiac6").activeSelf);

		// Moving the saved time 25 hours back makes the day's rest over at the next launch.
		PlayerPrefs.SetString ("avatarTime_1", DateTime.Now.AddHours (-25).ToString ());
		Player.Launch (prefs, "Scene1");
		Assert.True (Named ("magiac6").activeSelf);
		Assert.True (Named ("destello").activeSelf);
		Assert.False (Named ("laterMsg").activeSelf);
	}

	[Fact]
	public void HomeGoesBackToTheDataScreen () {
		MakeDoll ("btnAmor", "cm1");
		Play ("tap btnHome");
		Assert.True (Named ("Datos").activeSelf);
		Assert.False (Named ("Juego").activeSelf);
		Assert.NotNull (Drawn ("Atrapa un alma"));
	}

	[Fact]
	public void ScreenSetupFixesTheProjectionFontAndSleep () {
		// Screen.sleepTimeout is static and outlives earlier tests, so it is reset before the
		// launch that should set it.
		Screen.sleepTimeout = 0;
		Player.Launch (prefs, "Scene1");
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal ("Roboto-Medium", GUI.skin.font.name);
		// The camera sits at x 0 and its projection spans x -3.8..3.8 and y -5..5, so this world
		// corner maps to the screen's top-right pixel, (480, 800).
		Vector3 corner = Camera.main.WorldToScreenPoint (new Vector3 (3.8f, 5f, 0));
		Assert.Equal (Screen.width, corner.x, 3);
		Assert.Equal (Screen.height, corner.y, 3);

		StringWriter log = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (log);
		// An empty folder makes the font load fail, and the console is redirected to capture the
		// logged message; the next test's constructor sets the folder again.
		Resources.folder = Directory.CreateTempSubdirectory ().FullName;
		Application.LoadLevel ("Scene1");
		Engine.Frame ();
		Console.SetOut (console);
		Assert.Contains ("No font found, assign one in the inspector.", log.ToString ());
		Assert.Null (GUI.skin.font);
	}

	[Fact]
	public void ButtonSendsOnlyForATouchThatStartsOnItAndStaysPut () {
		ButtonScript start = Named ("btnIniciar").GetComponent<ButtonScript> ();
		Assert.Equal ("Iniciar", start.theLabel.text);
		Assert.Equal (20, start.labelRenderer.sortingOrder);

		// One drag starts on btnOdio and drifts 20 pixels, the other starts on btnAmor and ends
		// over btnOdio; typeVudu is still amor after both, and a 19-pixel drift does send odio.
		Play ("drag btnOdio " + ScreenPoint ("btnOdio", 20), "drag btnAmor btnOdio");
		Assert.Equal ("amor", Named ("Scripts").GetComponent<GameScript> ().typeVudu);
		Play ("drag btnOdio " + ScreenPoint ("btnOdio", 19));
		Assert.Equal ("odio", Named ("Scripts").GetComponent<GameScript> ().typeVudu);
	}
}
