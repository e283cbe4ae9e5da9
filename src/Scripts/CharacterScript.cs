/*
 * Fills a progress bar and plays character reactions as the player drops draggable magic items
 * onto the character. Start restores progress from the "currentPoints" PlayerPrefs key, finds
 * scene objects by name, and uses GameScript.typeVudu to choose one of two item sets. Update polls
 * each item's DragDropScript. An accepted drop calls updateBar, which adds 0.1, sets resetMagic to
 * 1 and snaps the item back. Once the bar is full, the sixth item appears only when lastMagicDate
 * is 24 or more hours old. Dropping it stamps the time and later shows a come-back message.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {
	
	/// <summary>
	/// Bar position and size in screen pixels, set once in Start from the screen size at that
	/// moment.
	/// </summary>
	private Vector2 pos;
	private Vector2 size;
	private float barDisplay; //current progress
	private Texture2D progressBarEmpty;
	private Texture2D progressBarFull;
	private Texture2D progressBarBG;
	private string textureBarEmpty;
	private string textureBarFull;
	private string textureBarBG;
	private GUIStyle emptyBars;
	
	/// <summary>
	/// One flag per magic item, mirrored into the Animator bool of the same name; each goes true on
	/// an accepted drop and all are cleared together by unaffectChar.
	/// </summary>
	private bool isAffected1;
	private bool isAffected2;
	private bool isAffected3;
	private bool isAffected4;
	private bool isAffected5;
	private bool isAffected6;
	private bool isAffected7;
	private bool isAffected8;
	private bool isAffected9;
	private bool isAffected10;
	private bool isAffected11;
	private bool isAffected12;
	
	private Animator anim;
	
	private GameObject magiaL1;
	private GameObject magiaL2;
	private GameObject magiaL3;
	private GameObject magiaL4;
	private GameObject magiaL5;
	private GameObject magiaL6;
	private GameObject magiaL6BG;
	private GameObject magiaC1;
	private GameObject magiaC2;
	private GameObject magiaC3;
	private GameObject magiaC4;
	private GameObject magiaC5;
	private GameObject magiaC6;
	private GameObject magiaC6BG;
	private GameObject destello;
	/// <summary>
	/// DragDropScript components read and written by Update; only the set matching typeVudu is
	/// fetched, so the other stays unassigned.
	/// </summary>
	private DragDropScript magial1script;
	private DragDropScript magial2script;
	private DragDropScript magial3script;
	private DragDropScript magial4script;
	private DragDropScript magial5script;
	private DragDropScript magial6script;
	private DragDropScript magiac1script;
	private DragDropScript magiac2script;
	private DragDropScript magiac3script;
	private DragDropScript magiac4script;
	private DragDropScript magiac5script;
	private DragDropScript magiac6script;
	/// <summary>
	/// Its active state also serves as the flag OnGUI checks before drawing the come-back text.
	/// </summary>
	private GameObject laterMsg;
	private GameObject typeObject;
	private GameScript typeScript;
	private GameObject listaMagiaConga;
	private GameObject listaMagiaLukumi;
	
	public GUIStyle comebackTxt;

	// Use this for initialization
	void Start () {
		// Integer division truncates before multiplying, e.g. width 1080 gives 1080/100 = 10, then
		// 10 × 20 = 200 for x, and height 1920 gives 1920/20 = 96, then 96 × 17 = 1632 for y.
		pos = new Vector2(Screen.width/100 * 20, Screen.height/20 * 17);
		size = new Vector2(Screen.width/20 * 10, Screen.height/100 * 1);
		// Returns 0 when the key has never been saved, so a new player starts with an empty bar.
		barDisplay = PlayerPrefs.GetFloat("currentPoints");
		textureBarEmpty = "Sprites/yellow-dot-bg";
		textureBarFull = "Sprites/yellow-dot";
		progressBarEmpty = Resources.Load(textureBarEmpty, typeof(Texture2D)) as Texture2D;
		progressBarFull = Resources.Load(textureBarFull, typeof(Texture2D)) as Texture2D;
		textureBarBG = "Sprites/barra_de_ataque";
		progressBarBG = Resources.Load(textureBarBG, typeof(Texture2D)) as Texture2D;

		anim = gameObject.GetComponent<Animator>();
		
		// Starts every Animator flag cleared so no reaction plays on load.
		isAffected1 = false;
		anim.SetBool("isAffected1", isAffected1);
		isAffected2 = false;
		anim.SetBool("isAffected2", isAffected2);
		isAffected3 = false;
		anim.SetBool("isAffected3", isAffected3);
		isAffected4 = false;
		anim.SetBool("isAffected4", isAffected4);
		isAffected5 = false;
		anim.SetBool("isAffected5", isAffected5);
		isAffected6 = false;
		anim.SetBool("isAffected6", isAffected6);
		isAffected7 = false;
		anim.SetBool("isAffected7", isAffected7);
		isAffected8 = false;
		anim.SetBool("isAffected8", isAffected8);
		isAffected9 = false;
		anim.SetBool("isAffected9", isAffected9);
		isAffected10 = false;
		anim.SetBool("isAffected10", isAffected10);
		isAffected11 = false;
		anim.SetBool("isAffected11", isAffected11);
		isAffected12 = false;
		anim.SetBool("isAffected12", isAffected12);

		// Requires an object named "Scripts" carrying GameScript; typeScript is used throughout
		// and the lookup is never repeated.
		typeObject = GameObject.Find("Scripts");
		typeScript = typeObject.GetComponent<GameScript>();
		
		magiaC6 = GameObject.Find("magiac6");
		magiaC6BG = GameObject.Find("magiac6BG");
		
		magiaL6 = GameObject.Find("magial6");
		magiaL6BG = GameObject.Find("magial6BG");
		
		destello = GameObject.Find("destello");
		
		laterMsg = GameObject.Find("laterMsg");
		// GameObject.Find only returns active objects, so laterMsg and destello are found before
		// being hidden here.
		laterMsg.SetActive(false);
		// Font size scales with screen height, e.g. 1920 / 35 = 54 with integer division.
		comebackTxt.fontSize = Screen.height/35;
		comebackTxt.wordWrap = true;
		comebackTxt.normal.textColor = Color.white;
		comebackTxt.fontStyle = FontStyle.Bold;
		comebackTxt.alignment = TextAnchor.MiddleCenter;
		
		destello.SetActive(false);
		
		// Both sixth items start hidden; only the background of the chosen set is shown, which
		// OnGUI later uses to pick the message text.
		if (typeScript.typeVudu == "amor") {
			magiaC6.SetActive(false);
			magiaC6BG.SetActive(true);
			
			magiaL6.SetActive(false);
			magiaL6BG.SetActive(false);
			
			magiac6script = magiaC6.GetComponent<DragDropScript>();
		}
		else {
			magiaC6.SetActive(false);
			magiaC6BG.SetActive(false);
			
			magiaL6.SetActive(false);
			magiaL6BG.SetActive(true);
			
			magial6script = magiaL6.GetComponent<DragDropScript>();
		}

		// The five regular items are only looked up while the bar is below 1, matching the only
		// branch of Update that touches them.
		if (barDisplay < 1) {
			if (typeScript.typeVudu == "amor") {
				magiaC1 = GameObject.Find("magiac1");
				magiaC2 = GameObject.Find("magiac2");
				magiaC3 = GameObject.Find("magiac3");
				magiaC4 = GameObject.Find("magiac4");
				magiaC5 = GameObject.Find("magiac5");
				
				magiac1script = magiaC1.GetComponent<DragDropScript>();
				magiac2script = magiaC2.GetComponent<DragDropScript>();
				magiac3script = magiaC3.GetComponent<DragDropScript>();
				magiac4script = magiaC4.GetComponent<DragDropScript>();
				magiac5script = magiaC5.GetComponent<DragDropScript>();
			}
			else {
				magiaL1 = GameObject.Find("magial1");
				magiaL2 = GameObject.Find("magial2");
				magiaL3 = GameObject.Find("magial3");
				magiaL4 = GameObject.Find("magial4");
				magiaL5 = GameObject.Find("magial5");
				
				magial1script = magiaL1.GetComponent<DragDropScript>();
				magial2script = magiaL2.GetComponent<DragDropScript>();
				magial3script = magiaL3.GetComponent<DragDropScript>();
				magial4script = magiaL4.GetComponent<DragDropScript>();
				magial5script = magiaL5.GetComponent<DragDropScript>();
			}
		}
		
		listaMagiaConga = GameObject.Find("listaMagiaConga");
		listaMagiaLukumi = GameObject.Find("listaMagiaLukumi");

		// Shows the come-back message at once when the last final magic was less than 24 hours
		// ago: lastMagicDate 10 hours ago gives −10, which is above −24.
		if (typeScript.currentSlotPoints >= 1) {
			if (typeScript.lastMagicDate.Subtract(System.DateTime.Now).TotalHours > -24) {
				showLaterMsg();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Below 1 the regular items feed the bar; at 1 or more, only the sixth item is handled.
		if (barDisplay < 1) {
			// All five items must be active, since their scripts were fetched in Start only under
			// the same typeVudu value.
			if (typeScript.typeVudu == "amor" && magiaC1.activeSelf && magiaC2.activeSelf && magiaC3.activeSelf && magiaC4.activeSelf && magiaC5.activeSelf) {
				// setMagic 2 with resetMagic 0 marks a drop not yet counted; setting resetMagic to
				// 1 keeps the same drop from being counted again on later frames.
				if (magiac1script.setMagic == 2 && magiac1script.resetMagic == 0) {
					updateBar(1);
					magiac1script.resetMagic = 1;
					// Returns the item to its stored start point at z −9.
					magiaC1.transform.position = new Vector3(magiac1script.startX, magiac1script.startY, -9);
				}
				if (magiac2script.setMagic == 2 && magiac2script.resetMagic == 0) {
					updateBar(2);
					magiac2script.resetMagic = 1;
					magiaC2.transform.position = new Vector3(magiac2script.startX, magiac2script.startY, -9);
				}
				if (magiac3script.setMagic == 2 && magiac3script.resetMagic == 0) {
					updateBar(3);
					magiac3script.resetMagic = 1;
					magiaC3.transform.position = new Vector3(magiac3script.startX, magiac3script.startY, -9);
				}
				if (magiac4script.setMagic == 2 && magiac4script.resetMagic == 0) {
					updateBar(4);
					magiac4script.resetMagic = 1;
					magiaC4.transform.position = new Vector3(magiac4script.startX, magiac4script.startY, -9);
				}	
				if (magiac5script.setMagic == 2 && magiac5script.resetMagic == 0) {
					updateBar(5);
					magiac5script.resetMagic = 1;
					magiaC5.transform.position = new Vector3(magiac5script.startX, magiac5script.startY, -9);
				}
			}
			
			if (typeScript.typeVudu == "odio" && magiaL1.activeSelf && magiaL2.activeSelf && magiaL3.activeSelf && magiaL4.activeSelf && magiaL5.activeSelf) {
				if (magial1script.setMagic == 2 && magial1script.resetMagic == 0) {
					updateBar(6);
					magial1script.resetMagic = 1;
					magiaL1.transform.position = new Vector3(magial1script.startX, magial1script.startY, -9);
				}
				if (magial2script.setMagic == 2 && magial2script.resetMagic == 0) {
					updateBar(7);
					magial2script.resetMagic = 1;
					magiaL2.transform.position = new Vector3(magial2script.startX, magial2script.startY, -9);
				}
				if (magial3script.setMagic == 2 && magial3script.resetMagic == 0) {
					updateBar(8);
					magial3script.resetMagic = 1;
					magiaL3.transform.position = new Vector3(magial3script.startX, magial3script.startY, -9);
				}
				if (magial4script.setMagic == 2 && magial4script.resetMagic == 0) {
					updateBar(9);
					magial4script.resetMagic = 1;
					magiaL4.transform.position = new Vector3(magial4script.startX, magial4script.startY, -9);
				}
				if (magial5script.setMagic == 2 && magial5script.resetMagic == 0) {
					updateBar(10);
					magial5script.resetMagic = 1;
					magiaL5.transform.position = new Vector3(magial5script.startX, magial5script.startY, -9);
				}
			}
		}
		else {
			if (typeScript.typeVudu == "amor") {
				// Negative when lastMagicDate is in the past, so −24 or lower means at least a
				// full day has passed.
				double totalHoursPassed = typeScript.lastMagicDate.Subtract(System.DateTime.Now).TotalHours;
				if (totalHoursPassed <= -24) {
					// Re-enabled every frame while the wait has elapsed; updateBarFinal hides it
					// again after the drop.
					magiaC6.SetActive(true);
					destello.SetActive(true);
					
					if (magiac6script.setMagic == 2 && magiac6script.resetMagic == 0) {
						updateBarFinal(11);
						magiac6script.resetMagic = 1;
						magiaC6.transform.position = new Vector3(magiac6script.startX, magiac6script.startY, -9);
					}
				}
			}
			
			if (typeScript.typeVudu == "odio") {
				double totalHoursPassed = typeScript.lastMagicDate.Subtract(System.DateTime.Now).TotalHours;
				if (totalHoursPassed <= -24) {
					magiaL6.SetActive(true);
					destello.SetActive(true);
					
					if (magial6script.setMagic == 2 && magial6script.resetMagic == 0) {
						updateBarFinal(12);
						magial6script.resetMagic = 1;
						magiaL6.transform.position = new Vector3(magial6script.startX, magial6script.startY, -9);
					}
				}
			}
		}
	}
	
	void OnGUI () {
		// The outer group clips everything to the bar's rectangle.
		GUI.BeginGroup(new Rect (pos.x, pos.y + 2, size.x, size.y));
			// The box starts at −10 and is drawn much larger than the group, so only the clipped
			// slice of the texture shows.
			GUI.Box(new Rect (-10, -10, size.x*2, size.y*100), progressBarEmpty);
			
			// The inner group's width scales with progress, e.g. barDisplay 0.3 with a 540-pixel
			// bar shows 162 pixels of the full texture.
			GUI.BeginGroup(new Rect (0, 0, size.x * barDisplay, size.y));
			GUI.Box(new Rect (-10, -10, size.x*2, size.y*100), progressBarFull);
			GUI.EndGroup();
		GUI.EndGroup();

		// Which text is drawn depends on which sixth-item background Start enabled.
		if (laterMsg.activeSelf) {
			if (magiaL6BG.activeSelf) {
				GUI.Label(new Rect (Screen.width * 0.15f, (Screen.height / 100 * 50), Screen.width * 0.7f, Screen.height / 25f),"Suficiente castigo por ahora, regresa en en 24 horas para un escarmiento mas severo", comebackTxt);
			}
			
			if (magiaC6BG.activeSelf) {
				GUI.Label(new Rect (Screen.width * 0.15f, (Screen.height / 100 * 50), Screen.width * 0.7f, Screen.height / 25f),"Suficiente amor por ahora, regresa en 24 horas para una dosis más de besos y caricias", comebackTxt);
			}
		}
	}
	
	/// <summary>
	/// Cases 1–5 belong to the first item set and 6–10 to the second; any other value skips the
	/// switch and only the fill check runs.
	/// </summary>
	void updateBar(int magicChosen){
		switch (magicChosen)
		{
			case 1:
				// A drop is counted only while the bar is below 1 and that item's reaction is not
				// already playing.
				if (barDisplay < 1 && !isAffected1) {
					barDisplay += 0.1f;
					isAffected1 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected1", isAffected1);
					// Each accepted drop schedules its own reset, and that reset clears every
					// flag, not only this one.
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 2:
				if (barDisplay < 1 && !isAffected2) {
					barDisplay += 0.1f;
					isAffected2 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected2", isAffected2);
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 3:
				if (barDisplay < 1 && !isAffected3) {
					barDisplay += 0.1f;
					isAffected3 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected3", isAffected3);					
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 4:
				if (barDisplay < 1 && !isAffected4) {
					barDisplay += 0.1f;
					isAffected4 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected4", isAffected4);					
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 5:
				if (barDisplay < 1 && !isAffected5) {
					barDisplay += 0.1f;
					isAffected5 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected5", isAffected5);					
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 6:
				if (barDisplay < 1 && !isAffected6) {
					barDisplay += 0.1f;
					isAffected6 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected6", isAffected6);
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 7:
				if (barDisplay < 1 && !isAffected7) {
					barDisplay += 0.1f;
					isAffected7 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected7", isAffected7);					
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 8:
				if (barDisplay < 1 && !isAffected8) {
					barDisplay += 0.1f;
					isAffected8 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected8", isAffected8);					
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 9:
				if (barDisplay < 1 && !isAffected9) {
					barDisplay += 0.1f;
					isAffected9 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected9", isAffected9);					
					Invoke("unaffectChar",1.0f);
				}
				break;
			case 10:
				if (barDisplay < 1 && !isAffected10) {
					barDisplay += 0.1f;
					isAffected10 = true;
					PlayerPrefs.SetFloat("currentPoints", barDisplay);
					anim.SetBool("isAffected10", isAffected10);
					Invoke("unaffectChar",1.0f);
				}
				break;
		}

		// Once the bar is full, shows the flash and the sixth item and hides the matching list
		// object; the upper bound is never exceeded here, because increments stop once the bar
		// reaches 1.
		if (barDisplay >= 1 && barDisplay <= 2) {
			if (typeScript.typeVudu == "amor") {
				destello.SetActive(true);
				magiaC6.SetActive(true);
				listaMagiaConga.SetActive(false);
			}
			else {
				destello.SetActive(true);
				magiaL6.SetActive(true);
				listaMagiaLukumi.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Unlike updateBar, this method leaves the bar alone; it records when the final magic was
	/// used, which restarts the 24-hour wait.
	/// </summary>
	void updateBarFinal(int magicChosen){
		switch (magicChosen)
		{
		case 11:
			if (barDisplay >= 1 && !isAffected11) {
				isAffected11 = true;
				// Saved per slot under "avatarTime_" plus the slot number, as the local time
				// string.
				PlayerPrefs.SetString("avatarTime_" + typeScript.currentSlotNumber, System.DateTime.Now.ToString());
				// Parsed back from Now.ToString(), so the in-memory value has the same precision
				// as the stored string.
				typeScript.lastMagicDate = System.Convert.ToDateTime(System.DateTime.Now.ToString());
				anim.SetBool("isAffected11", isAffected11);
				Invoke("unaffectChar",1.0f);
				// The come-back message appears 10 seconds after the final drop.
				Invoke("showLaterMsg",10.0f);
			}
			break;
		case 12:
			if (barDisplay >= 1 && !isAffected12) {
				isAffected12 = true;
				PlayerPrefs.SetString("avatarTime_" + typeScript.currentSlotNumber, System.DateTime.Now.ToString());
				typeScript.lastMagicDate = System.Convert.ToDateTime(System.DateTime.Now.ToString());
				anim.SetBool("isAffected12", isAffected12);
				Invoke("unaffectChar",1.0f);
				Invoke("showLaterMsg",10.0f);
			}
			break;
		}
		
		// Runs even when no case matched; because lastMagicDate is now current, Update's 24-hour
		// test fails on later frames and the item stays hidden.
		if (typeScript.typeVudu == "amor") {
			destello.SetActive(false);
			magiaC6.SetActive(false);
		}
		else {
			destello.SetActive(false);
			magiaL6.SetActive(false);
		}
	}
	
	/// <summary>
	/// Called from Start, or through Invoke by name from updateBarFinal, so its name must match
	/// those strings.
	/// </summary>
	void showLaterMsg(){
		laterMsg.SetActive(true);
	}
	
	/// <summary>
	/// Invoked by name one second after any accepted drop; clears all twelve flags and their
	/// Animator bools together.
	/// </summary>
	void unaffectChar(){
		isAffected1 = false;
		isAffected2 = false;
		isAffected3 = false;
		isAffected4 = false;
		isAffected5 = false;
		isAffected6 = false;
		isAffected7 = false;
		isAffected8 = false;
		isAffected9 = false;
		isAffected10 = false;
		isAffected11 = false;
		isAffected12 = false;
		anim.SetBool("isAffected1", isAffected1);
		anim.SetBool("isAffected2", isAffected2);
		anim.SetBool("isAffected3", isAffected3);
		anim.SetBool("isAffected4", isAffected4);
		anim.SetBool("isAffected5", isAffected5);
		anim.SetBool("isAffected6", isAffected6);
		anim.SetBool("isAffected7", isAffected7);
		anim.SetBool("isAffected8", isAffected8);
		anim.SetBool("isAffected9", isAffected9);
		anim.SetBool("isAffected10", isAffected10);
		anim.SetBool("isAffected11", isAffected11);
		anim.SetBool("isAffected12", isAffected12);
	}
}
