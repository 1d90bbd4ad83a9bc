/*
 * Supplies the game's localized UI hints and story dialogue by polling the SmartLocalization
 * LanguageManager and rebuilding string arrays whenever something changes. A coroutine started in
 * Start checks the loaded culture code every 0.2 seconds. On a change it rebuilds the instance
 * array localizationBase through GetTexts, and, in story mode with a level started, the chamber
 * dialogue through GetEilosDialogs. Chamber, intro and outro lines go into public static arrays,
 * so they can be read through the class without a reference to this object. The static flags
 * updateDialogs and updateIntroDialogs ask for a rebuild on the next poll. Which dialogue set is
 * built depends on the culture code and Application.loadedLevel, while shop unlocks, handedness,
 * the player name and a story trigger choose individual lines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

/// <summary>
/// Must sit on an active GameObject. Start launches the polling coroutine, and Unity stops that
/// coroutine when the object is deactivated or destroyed, after which none of the arrays here are
/// refreshed.
/// </summary>
public class NLocExtention : MonoBehaviour {

	/// <summary>
	/// Five-slot table of general UI strings, replaced by a fresh array in GetTexts on every
	/// culture change. Slot 0 is the warning text set in Start and slots 1 to 4 are the
	/// language-dependent hints. Public so it serializes but hidden from the Inspector; whatever it
	/// held is replaced on the first poll.
	/// </summary>
	[HideInInspector]
	public string[] localizationBase;

	/// <summary>
	/// Set once in Start and never per language, so slot 0 of localizationBase holds the same
	/// English text for every culture.
	/// </summary>
	string zWarningMessage0;
	/// <summary>
	/// The trailing digit of each of these names matches the slot the string takes in
	/// localizationBase. They keep their last values when a culture code has no case in GetTexts,
	/// and stay null until a supported code has loaded at least once.
	/// </summary>
	string zF2PHint1;
	string zRedeemHint2;
	string zYoutubeHint3;
	string zRallaDorGreeting4;
	
	/// <summary>
	/// Culture code seen on the previous poll. It starts null, so the first pass differs from any
	/// non-null code and builds the texts right away.
	/// </summary>
	string tempLocale;

	// Collect
	public static string[] eilosDialogsBase;
	/// <summary>
	/// Static request flag. When it is true at a poll, LangMonitor clears it and rebuilds the
	/// chamber dialogue for the current level and culture. Nothing in this class sets it true;
	/// Start resets it to false.
	/// </summary>
	public static bool updateDialogs;

	//Dynamic Intro
	public static string[] introDialogsBase;
	/// <summary>
	/// False means the intro lines are due for a rebuild on the next poll. LangMonitor sets it to
	/// false on every culture change and back to true right after rebuilding, so away from build
	/// index 22 the intro is rebuilt once per change rather than on every poll.
	/// </summary>
	public static bool updateIntroDialogs;

	//Dynamic Outro
	public static string[] outroDialogsBase;

	/// <summary>
	/// Runs once, before the first frame this component is enabled. Static fields outlive scene
	/// loads and are shared by every instance, so each Start clears both request flags for the
	/// whole game, dropping any request still pending.
	/// </summary>
	void Start(){
		updateDialogs = false;
		updateIntroDialogs = false;
		//Defaults + Langs
		zWarningMessage0 = "Label value is not set!";

		// Started only here, and Start runs once per instance, so each instance runs exactly one
		// polling loop.
		StartCoroutine(LangMonitor());
	}

	/// <summary>
	/// Polling loop that keeps every localized array in step with the loaded culture and scene.
	/// Each pass works in a fixed order: culture change, explicit dialogue request, intro rebuild,
	/// outro rebuild, then the wait. A culture change resets updateIntroDialogs before the intro
	/// check, so the intro lines pick up the new language in the same pass as the switch.
	/// </summary>
	IEnumerator LangMonitor(){
		// Never exits on its own. The yield at the bottom is what hands control back to Unity
		// between passes.
		while (true) {
			// Localization
			if(tempLocale != LanguageManager.Instance.CurrentlyLoadedCulture.languageCode){
				// Stored before rebuilding, so this branch runs once per language switch and not
				// on every poll.
				tempLocale = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
				// Marks the intro lines stale so the intro check further down rebuilds them in
				// this same pass with the new language.
				updateIntroDialogs = false;
				// Rebuilds localizationBase on every switch, whether or not story mode is on.
				GetTexts ();
				// Story Mode Start
				if(LevelLogic.LEVEL_STARTED && Preload.STORYMODE){
					// Chamber dialogue is refreshed on a language switch only while a level is
					// running in story mode. Otherwise eilosDialogsBase keeps the previous
					// language until updateDialogs is raised.
					GetEilosDialogs();
				}
			}
			// IMPORTANT: Update dialogs for SETTINGS
			if(updateDialogs){
				// Cleared before the rebuild, so one request produces one rebuild. A request
				// raised again later is picked up on a later poll.
				updateDialogs = false;
				GetEilosDialogs();
			}
			// Intro Scene
			if(Application.loadedLevel == 22 || !updateIntroDialogs){
				// Set first so that, away from build index 22, the next pass skips this branch. On
				// build index 22 the condition holds regardless of the flag, so the intro array is
				// rebuilt on every poll there, about five times a second.
				updateIntroDialogs = true;
				GetIntroDialogs();
			}
			// Outro Scene
			if(Application.loadedLevel == 23){
				// Runs on every poll while build index 23 is loaded, with no flag guard.
				// GetOutroDialogs writes eilosDialogsBase, the same static array the chamber
				// dialogue uses, so on that scene it replaces whatever chamber lines were there.
				GetOutroDialogs();
			}
			// WaitForSeconds counts scaled game time, so polling halts while Time.timeScale is 0
			// and resumes once time runs again.
			yield return new WaitForSeconds(0.2f);
		}
	}

	// LOCALISATIONS
	void GetTexts(){
		// Chooses the four language-dependent hint strings by exact culture code, then packs them
		// with the warning message into a new localizationBase. Only en, ru, uk, de and en-PH have
		// cases. Any other code matches nothing, so the fields keep the strings of the last
		// supported language and the array is still rebuilt from them.
		switch (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode){
		//English
		case "en":

			// Tags such as [00FF00] and [FFFF00] start green and yellow text and [-] ends the
			// colour. Each \n\n pair leaves a blank line between paragraphs. Every translation
			// below keeps the same markup, so the hints render alike in each language.
			zF2PHint1 = "[00FF00]Alternatively you can unlock:[-]\n\n"
				+"[FFFF00]Golden Ship[-] - by passing level 21 on any difficulty.\n\n"
				+"[FFFF00] Golden Key[-] - by getting GOLD+ medal on each level.\n\n"
				+"[FFFF00]Golden Shield[-] - by getting PLATINUM medal on each level.";

			// Slot 2 text, a note that purchases were restored, with the contact line wrapped in
			// yellow colour tags.
			zRedeemHint2 = "Your purchases should be restored. If anything, reach us at \n\n"
				+"[FFFF00]support@gamestudio.example[-]\n\n"
				+"Thanks for support!";

			// Slot 3 text, built as one long string by concatenation. Line breaks come only from
			// the embedded \n characters, not from the way the pieces are split in the source.
			zYoutubeHint3 = "[FFFF00]#Note:[-] If you just launched the game, the link will "
				+"lead you to the currently featured video. "
				+"Otherwise, it will lead you to the walkthrough of the level you are [FFFF00]currently[-] in.\n\n"
				+"You can record your own replays by going to [FFFF00]OPTIONS[-] and turning "
				+"ON [FFFF00]Replays[-].\n\n"
				+"If you will get a nice replay, we may consider on featuring you in Gravity Beats' playlist.";

			// Slot 4 greeting. Unlike the chamber dialogue it never inserts the player name.
			zRallaDorGreeting4 = "Hey there Prophet,";
			
			// Each case ends in break because C# does not allow one language's case to fall
			// through into the next.
			break;
			
			//Russian
		case "ru":

			// Russian versions of slots 1 to 4, keeping the English layout of colour tags and
			// paragraph breaks.
			zF2PHint1 = "[00FF00]В качестве альтернативы вы можете разблокировать:[-]\n\n"
				+"[FFFF00]Золотой корабль[-] - при прохождении 21 уровня на любом уровне сложности.\n\n"
				+"[FFFF00]Золотой ключ [-] - при получение ЗОЛОТОЙ+ медали в каждом уровне.\n\n"
				+"[FFFF00]Золотой щит[-] - при получение ПЛАТИНОВОЙ медали в каждом уровне";
			
			zRedeemHint2 = "Ваши покупки должны быть восстановлены. Если что, обращайтесь\n\n"
				+"[FFFF00]support@gamestudio.example[-]\n\n"
				+" Спасибо за поддержку!";
			
			// The Russian and Ukrainian video hints point to Replays through an OPTIONS -> Replays
			// path, with both words still wrapped in yellow tags.
			zYoutubeHint3 = "[FFFF00]#Заметка:[-] Если вы только начали игру, ссылка приведет вас "
				+"к избранному видео. "
				+"Иначе, вы откроете прохождение уровня в котором находитесь в [FFFF00]данный[-] момент.\n\n"
				+"Вы можете записывать ваши собственные повторы, перейдя в [FFFF00]"
				+" ОПЦИИ [-]->[FFFF00] Повторы[-].\n\n"
				+"Если у вас получится хороший повтор, мы можем сделать его избранным "
				+"видео плейлиста Gravity Beats.";

			// Russian slot 4 greeting, kept as a plain string without colour tags, like the
			// English one.
			zRallaDorGreeting4 = "Привет Пророк,";
			
			break;
			// Ukrainian
		case "uk":

			// Ukrainian versions of slots 1 to 4, selected by the culture code uk.
			zF2PHint1 = "[00FF00]В якості альтернативи ви можете розблокувати:[-]\n\n"
				+"[FFFF00]Золотий корабель[-] - при проходженні 21 рівня на любому рівні складності.\n\n"
				+"[FFFF00]Золотий ключ[-] - при отриманні ЗОЛОТОЇ+ медалі в кожному рівні.\n\n"
				+"[FFFF00]Золотий щит [-] - при отриманні ПЛАТИНОВОЇ медалі в кожному рівні.";
			
			zRedeemHint2 = "Ваші покупки повинні бути відновлені. Якщо щось, звертайтесь\n\n"
				+"[FFFF00]support@gamestudio.example[-]\n\n"+"Дякуємо за підтримку!";
			
			zYoutubeHint3 = "[FFFF00]#Замітка:[-] Якщо ви щойно почали гру, посилання приведе вас "
				+"до обраногу відео. "
				+"Інакше, ви відкриєте проходження рівня в якому перебуваєте в [FFFF00]даний[-] момент.\n\n"
				+"Ви можете записувати ваші власні повтори, перейшовши в [FFFF00]"
				+"ОПЦІЇ[-] -> [FFFF00]Повтори[-].\n\n"
				+"Якщо у вас вийде хороший повтор, ми можемо зробити його обраним "
				+"відео плейлиста Gravity Beats.";
			
			zRallaDorGreeting4 = "Привіт Пророк,";
			
			break;
			// German
		case "de":

			// The German slot 1 hint is laid out differently from the others: one lead-in sentence
			// followed by three items that continue it, still separated by \n\n.
			zF2PHint1 = "[00FF00]Alternativ kannst du[-]\n\n"
				+"das [FFFF00]Goldene Schiff[-] freischalten, indem du Level 21 "
				+"in einer der drei Schwierigkeitsstufen beendest.\n\n"
				+" ...den[FFFF00] Goldenen Schlüssel[-] durch erreichte "
				+"GOLD+ Medaillen in jedem Level freischalten.\n\n"
				+" ...den[FFFF00] Goldenen Schild[-] durch erreichte "
				+"PLATIN Medaillen in jedem Level freischalten.";
			
			zRedeemHint2 = "Deine Käufe werden wieder hergestellt. Falls nicht, schreibe uns an: \n\n[FFFF00]" +
				"support@gamestudio.example[-]\n\n" +
				"Danke, für deine Unterstützung!";
			
			zYoutubeHint3 = "[FFFF00]#Note:[-] Beim Start des Spiels wirst du zu den" +
				" offiziellen Videos weiter geleitet. Befindest du dich " +
				"[FFFF00]mitten im Spiel,[-] wirst du zu den Lösungen der "
				+"jeweiligen Level weitergeleitet.\n\n"
				+"Du kannst dein eigenes Spiel aufnehmen, indem du in den "
				+"[FFFF00]OPTIONEN[-] den Haken bei "
				+"[FFFF00]Replays[-] setzt. "
				+"Falls du ein spektaluräres Video erstellt haben solltest, "
				+"werden wir es vielleicht auf der "
				+"Gravity Beats Wiedergabeliste veröffentlichen!";
			
			zRallaDorGreeting4 = "Hallo Prophet,";
			
			break;
			// Filipino aka PH
		case "en-PH":
			
			// en-PH is matched as a whole string, so it gets these Filipino texts and never falls
			// back to the en case, even though both codes begin with en.
			zF2PHint1 = "[00FF00]Pwede mo ring mabuksan ang:[-]\n\n"
				+"[FFFF00]Golden Ship[-] - sa pagtapos sa level 21 sa kahit anung difficulty.\n\n"
				+"[FFFF00]Golden Key[-] - namen sa pagkakaroon ng GOLD+ na medal sa bawat level. \n\n"
				+"[FFFF00]Golden Shield[-] - naman kung makaka-PLATINUM na medal sa bawat level.";

			zRedeemHint2 = "Nai-restore na ang iyong mga binili. Kung may iba pang concern, mag e-mail lang sa \n\n"
				+"[FFFF00]support@gamestudio.example[-]\n\nSalamat sa suporta!";

			zYoutubeHint3 = "[FFFF00]#Paalala:[-] Kung ito ang unang beses mong maglaro, sa featured na video ka dadalhin ng link. " +
				"Kung hindi naman, dadalhin ka nito sa walkthrough ng level na nilalaro mo. \n\n" +
				"Pwede mong i-record ang iyong replays sa OPSYON at pag-on ng [FFFF00]Replays[-]. \n\n"+
				"Maaari ka rin naming i-feature sa playlist ng Gravity Beats kung maganda ang replay mo!";
			
			zRallaDorGreeting4 = "Hello sa'yo Propeta,";
			
			// After the switch, the array is rebuilt in slot order 0 to 4 whatever the code was,
			// so each slot holds the same kind of text in every language.
			break;
		}
		//combine language arrays
		localizationBase = new string[] {zWarningMessage0,
			zF2PHint1,
			zRedeemHint2,
			zYoutubeHint3,
			zRallaDorGreeting4};
	}

	/// <summary>
	/// Dispatches to the per-language chamber dialogue builder for the current culture code. An
	/// unmatched code calls nothing and leaves eilosDialogsBase as it was. Each builder then
	/// selects by Application.loadedLevel, so this has to run after the level it describes has
	/// loaded.
	/// </summary>
	void GetEilosDialogs(){
		// Uses the same five codes as GetTexts; the culture code is read fresh on each call rather
		// than taken from tempLocale.
		switch (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode){
		//English
		case "en":
						EilosEN ();
		break;

		//Russian
		case "ru":
						EilosRU ();
		break;

		//Ukrainian
		case "uk":
						EilosUA ();
		break;

		//German
		case "de":
						EilosDE ();
		break;

		//Filipino aka PH
		case "en-PH":
						EilosPH ();
		break;
		}
	}

	/// <summary>
	/// Name used inside dialogue: the stored player name, unless it is still the placeholder text
	/// or empty, in which case the word Prophet. A null name passes both checks and is returned as
	/// null; concatenating null yields an empty piece, so chamber 1 would then read "Welcome .
	/// Ehm... Prophet."
	/// </summary>
	string PlayerName(){
		string name;
		// Compared by value and case-sensitively, so only the exact capitalized placeholder
		// counts. A name typed as "enter your name" in lowercase is used as a real name.
		if (Preload.PLAYER_NAME != "ENTER YOUR NAME" && Preload.PLAYER_NAME != string.Empty){
			name = Preload.PLAYER_NAME;
		} else {
			// This fallback word is also what the chamber 1 builders compare against to decide
			// between a named and a generic greeting.
			name = "Prophet";
		}
		return name;
}

	/// <summary>
	/// Builds the English chamber dialogue for the loaded level into eilosDialogsBase. Levels 1 to
	/// 6 are chambers, 18 and 20 have short fixed sequences, and any other build index leaves the
	/// array untouched. Several cases read shop unlocks, handedness or story state at the moment of
	/// the call, so those lines only change after another rebuild.
	/// </summary>
	void EilosEN(){
		// Application.loadedLevel is the build index of the last loaded scene, so the case numbers
		// refer to positions in the build settings.
		switch (Application.loadedLevel) {
//CHAMBER 1
		case 1:
						//PlayerName
			string EilosName1;
			// PlayerName is called twice here. A player who actually typed Prophet gets the
			// generic Player greeting, the same as one with no name. Example: a stored name of
			// Nova gives "Welcome Nova. Ehm... Prophet."
			if (PlayerName() != "Prophet") {
				EilosName1 = "Welcome " + PlayerName() + ". Ehm... Prophet.";
			} else {
				EilosName1 = "Welcome Player. Ehm... Prophet.";
			}


			//TXT
			string GoldenSilverShipTXT;
			// The cargo line depends on whether the golden ship is owned when this runs. Buying it
			// mid-level changes the text only after the next rebuild.
			if (InGameShop.GOLDEN_SHIP == true){
				GoldenSilverShipTXT = "With a Golden Ship you can transport up to two discs in your cargo at a time!";
						} else { 
				GoldenSilverShipTXT = "With a Silver Ship you can only transfer one disc at a time!";
			}

			//Sides
			string LeftRightSideStick;
			string RightLeftSideButton;
			// Right-handed controls put the joystick on the left and the stabilizer button on the
			// right. The lefty layout swaps both words, so the two always name opposite sides.
			if (ControlsForLefties.isRightHanded){
				LeftRightSideStick = "left";
				RightLeftSideButton = "right";
				} else {
				LeftRightSideStick = "right";
				RightLeftSideButton = "left";
			}

			// 28 entries in all. The greeting sits at index 1, the side words are spliced into
			// indexes 5 and 15, and the ship line is index 21. The other language builders keep
			// the same count and order for this chamber.
			eilosDialogsBase = new string[] {"Chamber #1: The beginning.",
											EilosName1,
											"My Codename is Black, and I will be guiding you through the testing chambers.",
											"Your goal, is to get those data discs above you.",
											"And bring them back to base, for decryption.",
											"The joystick on the " + LeftRightSideStick + " side is used to control the speed and direction of your flight.",
											"It's analog, so more you pull it - more speed you get and backwards.",												
											"Pull it slowly or you will crash!" , 
											"Ready?",
											"3..",
											"2..",
											"1..",
											"GO!",
											"Great!",
											"Now position your ship above the pink platform.",
											"And then press the button on the " + RightLeftSideButton +" side, to stabilize.",
											"It is called Stabilizer, and it turns green when you are above the platform.",
											"Land only on the platforms. Not on the data discs or walls!",
											"Excellent, now wait for the disc to load and bring it back to the yellow decrypting platform.",
											"Good job.",
											"Remember",
											GoldenSilverShipTXT,
											"Now that you've got the basics, start collecting those data discs.",
											"You need to get all of them from the test chamber; to pass it and get to the next one.",
											"Good luck!",
											"Crash is a usual thing in the Universe of Triangle.",
											"But all the undelivered data is being erased on the ship replication.",
											"So the disc should be collected again!"};
		break;

//CHAMBER 2
		case 2:
					string KeyDoorsTXT;
			// Golden key owners get a sentence saying key-doors stay open. The array keeps 12
			// entries either way, with this line at index 1.
			if (InGameShop.GOLDEN_KEY == true){
				KeyDoorsTXT = "Key-doors require keys, but with a Golden Key, they will be always open for you.";
			} else { 
				KeyDoorsTXT = "Some doors will require keys to open.";
			}

			eilosDialogsBase = new string[] {"Chamber #2: The doors.",																
											KeyDoorsTXT,
											"Others can only be accessed in one direction.",
											"Watch for the arrows on them, to know from which side you can pass by.",
											"WARNING: UNAUTHORIZED ACCESS DETECTED!",
											"MAGNETIC FIELD: ACTIVE.",
											"RUNNING: SYSTEM CHECK. . . . . . .",
											"ALL SYSTEMS: OK.",
											"DEACTIVATING: MAGNETIC FIELD.",
											"PLEASE: CONTINUE THE TEST.",											
											". . .",
											"This is so intense..."};
		break;

//CHAMBER 3
		case 3:
			//TXT
			if (InGameShop.GOLDEN_SHIELD == true){
			// With the golden shield, the whole shield tutorial is replaced by a 3-line array, so
			// this chamber's dialogue length depends on shop state: 3 entries here against 18 in
			// the other branch.
			eilosDialogsBase = new string[] {"Chamber #3: The lasers.",																
										"With a Golden Shield you can forget about the lasers and shield switching at all!",																
										"Just fly and GET that disc from top-right corner and bring it back."};
			} else {
			eilosDialogsBase = new string[] {"Chamber #3: The lasers.",																
										"Apology for the System glitch Prophet.",
										"Happens recently.",
										"Anyway...",
										"Beware of lasers. They will wreck your ship!",
										"You need to find a shield.",
										"Excellent. You are now immune to the red lasers.",
										"Shields auto-switch on pickup.",
										"You can also switch them anytime by tapping on the one you need.",
										"Tap on the red shield to get through the red laser again.",
										"Good job.",
										"To meet the SuperComp, you need to...",
										"4 : 8 : 1 : 5 : 1 : 6 : 2 : 3 : 4 : 2",
										"...what?",
										"... They are fake.",
										"Excuse me..??",
										"Oops! The crash happened. Tap the shield again to turn it back on.",
										"Well done. Now continue the test."};
			}
		break;

//CHAMBER 4
		case 4:
					//TXT
			string VelocityOrStabilityTXT;
			// Building this chamber's dialogue also writes the story choice to PlayerPrefs. A
			// storyTriggerID of 1 stores "A", and any other value, 0 or 2 for example, stores "B".
			// Each rebuild of chamber 4 dialogue, such as one after a language switch, writes the
			// key again from the trigger's current value.
			if (EilosEngine.storyTriggerID == 1){
				VelocityOrStabilityTXT = "Hmm... So you prefer speed instead of stability. I see.";
				//Story decision
				PlayerPrefs.SetString("story_decisions", "A");
			} else {
				VelocityOrStabilityTXT = "Hmm... So you are the kind of intelligent subject... Interesting.";
				//Story decision
				PlayerPrefs.SetString("story_decisions", "B");
			} 
			
			// The reaction line chosen above lands at index 6 of these 8 entries.
			eilosDialogsBase = new string[] {"Chamber #4: The maneuvering.",																
											"Prophet, we experience some communication issues.",																
											"Nothing to worry about, so let's continue the test.",																
											"This spiky chamber will evaluate your maneuvering skills.",
											"Don't forget to get the key on your way, so it will be easier to get back.",
											"And be careful with the Pressor. It can crush you like a bug.",
											VelocityOrStabilityTXT,
											"*this triangle... again.*"};
		break;

//CHAMBER 5
		case 5:
			// Fixed 18-line array with no conditional parts, so only the language changes it.
			eilosDialogsBase = new string[] {"Chamber #5: First real challenge.",																
											"On wider maps you can use the Scouter mode.",
											"To look around and plan your flight.",
											"Turn it ON, by pressing on the camera button.",
											"Great, now move with the Scouter by swiping your finger on the screen.",
											"Don't forget to leave the Scouter mode when you're ready to fly",
											"By pressing on the camera button again.",
											"Excellent. Remember, Scouter mode pauses the time.",
											"I'm an angel with a shotgun...",
											"Would you like to be shot?",
											"What kind of a question is this even...",
											"Mwa... ha... ha.. What..? Not funny?",
											"Who are you?",
											"A clown?",
											"I'm just the one who sees the truth.",
											"So... Enlighten me?",
											"You are not ready...",
											"... yet."};
		break;

//CHAMBER 6
		case 6:		
			// Here the player name goes straight into a line instead of through a local variable.
			// PlayerName is evaluated once, when the array is built.
			eilosDialogsBase = new string[] {"Chamber #6: RallaDor™ says.",
											"Hey there, dear "+ PlayerName() + ".",
											"As of now, Eilos : The story mode ends here.",
											"But we are working hard on the second part of it.",
											"For now, you can continue playing the game in the arcade mode.",
											"All levels are accessible, but there is no story yet.",
											"Thanks for playing, and stay tuned for the update!"};
		break;

//For intro
		case 18:		
			// Build index 18 gets the same three English lines in every language builder, so
			// switching language does not change them.
			eilosDialogsBase = new string[] {"Prophet... It's time to decide on which side u are...",
											"Ei---los...",
											"... DO IT!"};
		break;

//For outro
		case 20:		
			// Build index 20 likewise gets the same two English lines in every language builder.
			eilosDialogsBase = new string[] {". . .",
											"What is happening..."};
		break;
		}
	}
			
	/// <summary>
	/// Russian counterpart of EilosEN, with the same case list, conditions and entry order. Only
	/// the strings differ, and cases 18 and 20 stay in English.
	/// </summary>
	void EilosRU(){
		switch (Application.loadedLevel) {
//CHAMBER 1
		case 1:
						//PlayerName
			string EilosName1;
			// The check compares against the English word Prophet, which is what PlayerName
			// returns as its fallback, not against the Russian word used in the greeting.
			if (PlayerName() != "Prophet") {
				EilosName1 = "Приветствую " + PlayerName() + ". Хм... Пророк.";
			} else {
				EilosName1 = "Приветствую Игрок. Хм... Пророк.";
			}
			
			//TXT
			string GoldenSilverShipTXT;
			if (InGameShop.GOLDEN_SHIP == true){
				GoldenSilverShipTXT = "В трюме Золотого корабля можно перевозить до двух дисков одновременно!";
						} else { 
				GoldenSilverShipTXT = "В трюме Серебряного корабля можно перевозить только один диск за раз!";
			}

			//Sides
			string LeftRightSideStick;
			string RightLeftSideButton;
			// The inserted side words are already inflected to fit the sentence around them, so
			// they are chosen per language rather than shared.
			if (ControlsForLefties.isRightHanded){
				LeftRightSideStick = "левой";
				RightLeftSideButton = "правой";
				} else {
				LeftRightSideStick = "правой";
				RightLeftSideButton = "левой";
			}
			
			// Same 28 entries as the English chamber 1, with the side words at indexes 5 and 15
			// and the ship line at index 21.
			eilosDialogsBase = new string[] {"Комната #1: Начало.",
											EilosName1,
											"Мое кодовое имя Черный, и я буду направлять тебя через испытательные комнаты.",
											"Твоя цель, собрать все диски с данными, находящиеся над тобой.",
											"И вернуть их на базу, для расшифровки.",
											"Джойстик с " + LeftRightSideStick + " стороны используется для управления скоростью и направлением полета.",
											"Он аналоговый. Так что, чем больше ты его тянишь - тем больше скорости получишь и наоборот.",												
											"Тяни по немногу, иначе разобьешься!" , 
											"Готов?",
											"3..",
											"2..",
											"1..",
											"ВПЕРЕД!",
											"Четко!",
											"Теперь расположи свой корабль над розовой платформой.",
											"И затем нажми на кнопку с " + RightLeftSideButton +" стороны, чтобы стабилизироваться.",
											"Это Стабилизатор. И он становится зеленым, когда ты находишься над платформой.",
											"Садись только на платформы. А не на диски с данными или стены!",
											"Отлично. Теперь подожди пока диск загрузиться в трюм и отвези его к желтой платформе, для расшифровки.",
											"Хорошая работа.",
											"Запомни",
											GoldenSilverShipTXT,
											"Теперь, когда ты ознакомился с основами, начинай собирать эти диски данных.",
											"Ты должен собрать все из них, из испытательной комнаты; чтобы завершить её и перейти к следующей.",
											"Удачи!",
											"Крушение, обычная вещь во Вселенной Треугольника.",
											"Но все данные стираются с твоего корабля при восстановлении.",
											"По этому, диск должен быть собран снова!"};
						break;
//CHAMBER 2
		case 2:
			string KeyDoorsTXT;
			// Same golden key condition as in the English builder, with the chosen line at index 1
			// of 12.
			if (InGameShop.GOLDEN_KEY == true){
				KeyDoorsTXT = "Некоторые двери требуют ключи, но с золотым ключом, они будут всегда открыты для тебя.";
			} else { 
				KeyDoorsTXT = "Некоторые двери требуют ключи.";
			}
			
			eilosDialogsBase = new string[] {"Комната #2: Двери.",																
											KeyDoorsTXT,
											"Другие могут быть доступны только с одной стороны.",
											"Смотри на стрелки на них, чтобы знать, с какой стороны можно залететь.",
											"ВНИМАНИЕ: ОБНАРУЖЕН НЕСАНКЦИОНИРОВАННЫЙ ДОСТУП!",
											"МАГНИТНОЕ ПОЛЕ: АКТИВИРОВАНО.",
											"ВЕДУ: ПРОВЕРКУ СИСТЕМЫ. . . . . . .",
											"ВСЕ СИСТЕМЫ: НОРМА.",
											"ДЕАКТИВИРУЮ: МАГНИТНОЕ ПОЛЕ.",
											"ПОЖАЛУЙCТА: ПРОДОЛЖАЙТЕ ТЕСТ.",											
											". . .",
											"Чудненько тут у вас..."};
						break;
//CHAMBER 3
		case 3:
			//TXT
			if (InGameShop.GOLDEN_SHIELD == true){
				// Same shield split as in English: 3 entries with the golden shield, 18 without.
				eilosDialogsBase = new string[] {"Комната #3: Лазеры.",																
											"С Золотым щитом ты можешь полностью забыть о лазерах и переключении щитов!",																
											"Просто лети и собери диск в правом верхнем углу, затем возвращайся обратно."};
			} else {
				eilosDialogsBase = new string[] {"Комната #3: Лазеры.",																
											"Приношу извинения за глюки системы, Пророк.",
											"Бывает в последнее время.",
											"В любом случае...",
											"Берегись лазеров. Они расплавят твой корабль!",
											"Ты должен найти щит.",
											"Отлично. Теперь у тебя иммунитет к красным лазерам.",
											"Щиты переключаются автоматически при поднятии.",
											"Также ты можешь переключать их в любое время, нажав на щит который тебе нужен.",
											"Нажми на красный щит, чтобы снова пролететь через красный лазер.",
											"Отлично.",
											"Чтобы встретиться с СуперКомпом тебе необходимо...",
											"4 : 8 : 1 : 5 : 1 : 6 : 2 : 3 : 4 : 2",
											"...а?",
											"... Они все подделки.",
											"Прошу прощения..??",
											"Упс! Произошла авария. Нажми на щит снова, чтобы включить его.",
											"Отлично. Теперь продолжай тест."};
			}
						break;
						
//CHAMBER 4
		case 4:
			//TXT
			string VelocityOrStabilityTXT;
			// Writes the same PlayerPrefs key and the same A or B values as the English builder,
			// so the stored choice does not depend on the language.
			if (EilosEngine.storyTriggerID == 1){
				VelocityOrStabilityTXT = "Хм... Так ты предпочитаешь скорость вместо стабильности. Понятно.";
				//Story decision
				PlayerPrefs.SetString("story_decisions", "A");
			} else {
				VelocityOrStabilityTXT = "Хм... Так ты особь с интиллектом... Интересно.";
				//Story decision
				PlayerPrefs.SetString("story_decisions", "B");
			} 
			
			eilosDialogsBase = new string[] {"Комната #4: Маневрирование.",																
											"Пророк, у нас возникли проблемы с коммуникацией",																
											"Ничего страшного, так что давай продолжим тест.",																
											"Эта зубчатая комната оценит твои навыки маневрирования.",
											"Не забудь прихватить с собой ключ, чтобы было проще возвращаться.",
											"И будь осторожен с Прессором. Он может раздавить тебя, как жука.",
											VelocityOrStabilityTXT,
											"*этот треугольник... опять.*"};
						break;

//CHAMBER 5
		case 5:
			eilosDialogsBase = new string[] {"Комната #5: Первое настоящее испытание.",																
											"На широких картах ты можешь использовать режим Скаутера.",
											"Для того, чтобы осмотреться и спланировать свой полет.",
											"Включи его, нажав на кнопку камеры.",
											"Отлично, теперь певедвигайся со Скаутером, проводя пальцем по экрану.",
											"Не забудь выйти из режима Скаутера, когда будешь готов лететь",
											"Нажатием на кнопку камеры еще раз.",
											"Отлично. Запомни, режим Скаутера останавливает время.",
											"Я ангел с дробовиком...",
											"Не желаете быть подстреленным?",
											"Что это вообще за вопрос...",
											"Ха... ха... ха.. Что..? Не смешно?",
											"Кто ты?",
											"Клоун?",
											"Я просто тот, кто видит истину.",
											"Так... Просвети меня?",
											"Ты не готов...",
											"... пока что."};
						break;

//CHAMBER 6
		case 6:
			// The player name is evaluated when the array is built, as in the English chamber 6.
			eilosDialogsBase = new string[] {"Комната #6: Говорит и показывает RallaDor™.",
											"Привет "+ PlayerName() + ".",
											"На данный момент, Эилос: Режим Истории заканчивается здесь.",
											"Но мы работаем над второй частью.",
											"Пока что, вы можете продолжать играть в режиме аркады.",
											"Все уровни доступны, но в них нет сюжета.",
											"Спасибо за поддержку, и следите за обновлениями!"};
			break;

//For intro
		case 18:		
			eilosDialogsBase = new string[] {"Prophet... It's time to decide on which side u are...",
											"Ei---los...",
											"... DO IT!"};
			break;
			
//For outro
		case 20:		
			eilosDialogsBase = new string[] {". . .",
											"What is happening..."};
			break;
		}
	}

	/// <summary>
	/// Ukrainian builder, chosen for culture code uk. It mirrors EilosRU case for case, including
	/// the PlayerPrefs write in chamber 4 and the English lines for build indexes 18 and 20.
	/// </summary>
	void EilosUA(){
		switch (Application.loadedLevel) {
//CHAMBER 1
		case 1:
			//PlayerName
			string EilosName1;
			// Same fallback check as the other builders: the English word Prophet, not the
			// Ukrainian greeting word, decides between named and generic greetings.
			if (PlayerName() != "Prophet") {
				EilosName1 = "Вітаю " + PlayerName() + ". Хм... Пророк.";
			} else {
				EilosName1 = "Вітаю Гравець. Хм... Пророк.";
			}
			
			//TXT
			string GoldenSilverShipTXT;
			if (InGameShop.GOLDEN_SHIP == true){
				GoldenSilverShipTXT = "У трюмі Золотого корабля можна перевозити до двох дисків одночасно!";
			} else { 
				GoldenSilverShipTXT = "У трюмі Срібного корабля можна перевозити тільки один диск за раз!";
			}
			
			//Sides
			string LeftRightSideStick;
			string RightLeftSideButton;
			// Side words are the Ukrainian forms that fit the surrounding "з ... сторони" phrase;
			// they swap with handedness exactly as in the other languages.
			if (ControlsForLefties.isRightHanded){
				LeftRightSideStick = "лівої";
				RightLeftSideButton = "правої";
			} else {
				LeftRightSideStick = "правої";
				RightLeftSideButton = "лівої";
			}
			
			// Keeps the 28-entry order of chamber 1, with splices at indexes 1, 5, 15 and 21.
			eilosDialogsBase = new string[] {"Кімната #1: Початок.",
				EilosName1,
				"Моє кодове ім'я Чорний і я буду направляти тебе через випробувальні кімнати.",
				"Твоя ціль, зібрати всі диски з даними, що знаходяться над тобою.",
				"І повернути їх на базу, для розшифровки.",
				"Джойстик з " + LeftRightSideStick + " сторони використовується для управління швидкістю і напрямом польоту.",
				"Він аналоговий. Так що, чим більше ти його тягнеш - тим більше швидкості отримаєш і навпаки.",												
				"Тягни по трохи, інакше розіб'єшся!" , 
				"Готовий?",
				"3..",
				"2..",
				"1..",
				"ВПЕРЕД!",
				"Чітко!",
				"Тепер розташуй свій корабель над рожевою платформою.",
				"І потім натисни на кнопку з " + RightLeftSideButton +" сторони, щоб стабілізуватися.",
				"Це Стабілізатор. І він стає зеленим, коли ти знаходишся над платформою.",
				"Сідай тільки на платформи. А не на диски з даними чи стіни!",
				"Відмінно. Тепер почекай поки диск завантажитися в трюм і відвези його до жовтої платформи, для розшифровки.",
				"Хороша робота.",
				"Запам'ятай",
				GoldenSilverShipTXT,
				"Тепер, коли ти ознайомився з основами, починай збирати ці диски даних.",
				"Ти повинен зібрати всі з них, з випробувальної кімнати; щоб завершити її і перейти до наступної.",
				"Успіху!",
				"Крах, звичайна річ у Всесвіті Трикутника.",
				"Але всі дані стираються з твого корабля при відновленні.",
				"Тому, диск повинен бути зібраний знову!"};
			break;
			//CHAMBER 2
		case 2:
			string KeyDoorsTXT;
			if (InGameShop.GOLDEN_KEY == true){
				KeyDoorsTXT = "Деякі двері вимагають ключі, але із золотим ключем, вони будуть завжди відкриті для тебе.";
			} else { 
				KeyDoorsTXT = "Деякі двері вимагають ключі.";
			}
			
			eilosDialogsBase = new string[] {"Кімната #2: Двері.",																
				KeyDoorsTXT,
				"Інші можуть бути доступні тільки з одного боку.",
				"Дивись на стрілки на них, щоб знати, з якого боку можна залетіти.",
				"УВАГА: ВИЯВЛЕНО НЕСАНКЦІОНОВАНИЙ ДОСТУП!",
				"МАГНІТНЕ ПОЛЕ: АКТИВОВАНО.",
				"ПРОВОДЖУ: ПЕРЕВІРКУ СИСТЕМИ. . . . . . .",
				"ВСІ СИСТЕМИ: НОРМА.",
				"ДЕАКТИВУЮ: МАГНІТНЕ ПОЛЕ.",
				"БУДЬ-ЛАСКА: ПРОДОВЖУЙТЕ ТЕСТ.",											
				". . .",
				"Цікавенько тут у вас..."};
			break;
			//CHAMBER 3
		case 3:
			//TXT
			if (InGameShop.GOLDEN_SHIELD == true){
				// Golden shield branch, 3 entries against 18 in the other branch, as in every
				// language.
				eilosDialogsBase = new string[] {"Кімната #3: Лазери.",																
					"З Золотим щитом ти можеш повністю забути про лазери і перемикання щитів!",																
					"Просто лети і збери диск в правому верхньому куті, потім повертайся назад."};
			} else {
				eilosDialogsBase = new string[] {"Кімната #3: Лазери.",																
					"Приношу вибачення за глюки системи, Пророк.",
					"Буває останнім часом.",
					"Так чи інакше...",
					"Бережися лазерів. Вони розплавлять твій корабель!",
					"Ти повинен знайти щит.",
					"Відмінно. Тепер у тебе імунітет до червоних лазерів.",
					"Щити перемикаються автоматично при піднятті.",
					"Також ти можеш перемикати їх в будь-який час, натиснувши на щит який тобі потрібен.",
					"Натисни на червоний щит, щоб знову пролетіти через червоний лазер.",
					"Відмінно.",
					"Щоб зустрітися з СуперКомпом тобі необхідно...",
					"4 : 8 : 1 : 5 : 1 : 6 : 2 : 3 : 4 : 2",
					"...а?",
					"... Вони всі підробки.",
					"Що пробачте..??",
					"Упс! Сталася аварія. Натисни на щит знову, щоб включити його.",
					"Відмінно. Тепер продовжуй тест."};
			}
			break;
			
			//CHAMBER 4
		case 4:
			//TXT
			string VelocityOrStabilityTXT;
			// Same story decision write as the other builders: 1 stores "A", anything else stores
			// "B".
			if (EilosEngine.storyTriggerID == 1){
				VelocityOrStabilityTXT = "Хм... Так ти віддаєш перевагу швидкість замість стабільності. Зрозуміло.";
				//Story decision
				PlayerPrefs.SetString("story_decisions", "A");
			} else {
				VelocityOrStabilityTXT = "Хм... Так ти особа з інтелектом... Цікаво.";
				//Story decision
				PlayerPrefs.SetString("story_decisions", "B");
			} 
			
			eilosDialogsBase = new string[] {"Кімната # 4: Маневрування.",																
				"Пророк, у нас виникли проблеми з комунікацією",																
				"Нічого страшного, так що давай продовжимо тест.",																
				"Ця зубчаста кімната оцінить твої навички маневрування.",
				"Не забудь прихопити з собою ключ, щоб було простіше повертатися.",
				"І будь обережний з Прессором. Він може розчавити тебе, як жука.",
				VelocityOrStabilityTXT,
				"*цей трикутник... знову.*"};
			break;
			
			//CHAMBER 5
		case 5:
			eilosDialogsBase = new string[] {"Кімната #5: Перше справжнє випробування.",																
				"На широких картах ти можеш використовувати режим Скаутера.",
				"Для того, щоб озирнутися і спланувати свій політ.",
				"Включи його, натиснувши на кнопку камери.",
				"Чудово, тепер пересувається зі Скаутером, проводячи пальцем по екрану.",
				"Не забудь вийти з режиму Скаутера, коли будеш готовий летіти",
				"Натисканням на кнопку камери ще раз.",
				"Відмінно. Запам'ятай, режим Скаутера зупиняє час.",
				"Я ангел з дробовиком...",
				"Не бажаєте бути підстріленим?",
				"Що це взагалі за питання...",
				"Ха... ха... ха.. Що..? Не смішно?",
				"Хто ти?",
				"Клоун?",
				"Я просто той, хто бачить істину.",
				"Так... Просвіти мене?",
				"Ти не готовий...",
				"... поки що."};
			break;
			
			//CHAMBER 6
		case 6:		
			// The player name is read when this array is built, so a later name change appears
			// only after a rebuild.
			eilosDialogsBase = new string[] {"Кімната #6: Говорить і показує RallaDor™.",
				"Привіт "+ PlayerName() + ".",
				"На даний момент, Еілос: Режим Історії закінчується тут.",
				"Але ми працюємо над другою частиною.",
				"Поки що, ви можете продовжувати грати в режимі аркади.",
				"Всі рівні доступні, але в них немає сюжету.",
				"Спасибі за підтримку, і слідкуйте за оновленнями!"};
			break;

		//For intro
		case 18:		
			eilosDialogsBase = new string[] {"Prophet... It's time to decide on which side u are...",
				"Ei---los...",
				"... DO IT!"};
			break;
			
			//For outro
		case 20:		
			eilosDialogsBase = new string[] {". . .",
				"What is happening..."};
			break;
		}
	}

	/// <summary>
	/// German builder, chosen for culture code de, with the same level cases, conditions and
	/// PlayerPrefs write as EilosEN.
	/// </summary>
	void EilosDE(){
		switch (Application.loadedLevel) {
//CHAMBER 1
		case 1:
						//PlayerName
			string EilosName1;
			// The generic German greeting keeps the English word Player, and the check still
			// compares against the English fallback Prophet.
			if (PlayerName() != "Prophet") {
				EilosName1 = "Willkommen " + PlayerName() + ". Ähm... Prophet.";
			} else {
				EilosName1 = "Willkommen Player. Ähm... Prophet.";
			}


			//TXT
			string GoldenSilverShipTXT;
			if (InGameShop.GOLDEN_SHIP == true){
				GoldenSilverShipTXT = "Mit einem Goldenen Schiff kannst du zwei Daten-CDs auf einmal transportieren!";
						} else { 
				GoldenSilverShipTXT = "Mit einem Silbernen Schiff kannst du nur eine Daten-CD auf einmal transportieren!";
			}

			//Sides
			string LeftRightSideStick;
			string RightLeftSideButton;
			// Handedness picks the German side words the same way as in the other builders:
			// right-handed means stick left, button right.
			if (ControlsForLefties.isRightHanded){
				LeftRightSideStick = "linken";
				RightLeftSideButton = "rechten";
				} else {
				LeftRightSideStick = "rechten";
				RightLeftSideButton = "linken";
			}

			// Same 28-entry order as the English chamber 1, so the spliced lines sit at the same
			// indexes.
			eilosDialogsBase = new string[] {"Kammer #1: Der Anfang.",
											EilosName1,
											"Mein Codename ist Black, und ich werde dich durch die Testkammern führen.",
											"Dein Ziel ist es, die Daten-CDs hoch oben über dir einzusammeln.",
											"Um sie dann zur Basis zurück zu bringen, damit sie entschlüsselt werden können.",
											"Der Joystick auf der " + LeftRightSideStick + " Seite wird benutzt, um dein Raumschiff zu steuern und zu beschleunigen.",
											"Er ist analog, je mehr du drückst, umso schneller wird dein Raumschiff und umgekehrt.",												
											"Drücke in vorsichtig oder du wirst abstürzen!" , 
											"Bereit?",
											"3..",
											"2..",
											"1..",
											"LOS!",
											"GROSSARTIG!",
											"Nun positioniere dein Raumschiff über der pinken Plattform.",
											"Und dann drücke den Button auf der " + RightLeftSideButton +" Seite, zum Stabilisieren und Aufsetzen.",
											"Es ist der Stabilisator, und er wird grün wenn du dich über einer Plattform befindest.",
											"Lande nur auf Plattformen und nicht auf Daten-CDs oder Mauern!",
											"Exzellent, nun warte darauf, dass die Daten-CD geladen wird, fliege zur gelben Plattform zurück und lass' sie dort entschlüsseln.",
											"Gute Arbeit.",
											"Denk' immer dran:",
											GoldenSilverShipTXT,
											"Jetzt, wo wir das Wesentliche erarbeitet haben, starte mit dem Sammeln der Daten-CDs.",
											"Du brauchst alle Daten-CDs aus dieser Testkammer um zur nächsten Kammer zu gelangen.",
											"Viel Glück!",
											"Im Triangle Universum stehen Abstürze auf der Tagesordnung.",
											"Dadurch sind alle nicht abgelieferten Daten-CDs verloren, wenn du ein neues Raumschiff bekommst.",
											"Also müssen die fehlenden Daten-CDs nochmal gesammelt werden!"};
						break;
//CHAMBER 2
		case 2:
			string KeyDoorsTXT;
			if (InGameShop.GOLDEN_KEY == true){
				KeyDoorsTXT = "Verschlossene Tore benötigen einen Schlüssel, aber mit dem Goldenen Schlüssel sind alle Tore immer offen.";
			} else { 
				KeyDoorsTXT = "Einige Tore benötigen Schlüssel zum Passieren.";
			}
			
			eilosDialogsBase = new string[] {"Kammer #2: Die Tore.",																
											KeyDoorsTXT,
											"Andere können nur durch eine Richtung passiert werden.",
											"Beachte die angezeigten Pfeile, um zu sehen, in welche Richtung Tore passierbar sind.",
											"WARNUNG: UNERLAUBTES EINDRINGEN ENTDECKT!",
											"MAGNETFELD: AKTIV.",
											"STARTE: SYSTEM CHECK. . . . . . .",
											"ALLE SYSTEME: OK.",
											"MAGNETFELD WIRD: DEAKTIVIERT.",
											"BITTE: TEST FORTFÜHREN.",											
											". . .",
											"Das ist so intensiv..."};
						break;
//CHAMBER 3
		case 3:
			//TXT
			if (InGameShop.GOLDEN_SHIELD == true){
				// Golden shield branch with 3 entries; the other branch has 18.
				eilosDialogsBase = new string[] {"Kammer #3: Die Laser.",																
											"Mit einem Goldenen Schild brauchst du auf die jeweiligen Farben der Laser nicht mehr umschalten!",																
											"Nun fliege los und hole die Daten-CD in der rechten oberen Ecke und bringe sie zurück."};
			} else {
				eilosDialogsBase = new string[] {"Kammer #3: Die Laser.",																
											"Entschuldige bitte die Systemfehler, Prophet.",
											"Sind gerade eben passiert.",
											"Trotzdem...",
											"Vorsicht vor den Lasern. Sie zerstören dein Schiff!",
											"Du musst einen Schutzschild finden.",
											"Exzellent. Du bist nun gegen rote Laser geschützt.",
											"Schilde wechseln automatisch zur gesammelten Farbe.",
											"Du kannst die Farbe jederzeit ändern. Tippe auf die Farbe, die du benötigst.",
											"Tippe auf den roten Schild um durch den roten Laser zu fliegen.",
											"Gute Arbeit.",
											"Um zum SuperComp zu gelangen, musst du...",
											"4 : 8 : 1 : 5 : 1 : 6 : 2 : 3 : 4 : 2",
											"...was?",
											"... Sie sind falsch.",
											"Wie bitte...??",
											"Oops! Der Absturz ist passiert. Tippe auf den Schild, um ihn wieder einzuschalten.",
											"Gut gemacht. Nun fahre fort."};
			}
						break;
						
//CHAMBER 4
		case 4:
					//TXT
					string VelocityOrStabilityTXT;
					// Same story decision write as the other builders, storing "A" for trigger 1
					// and "B" otherwise.
					if (EilosEngine.storyTriggerID == 1){
						VelocityOrStabilityTXT = "Hmm... So, du bevorzugst also Geschwindigkeit anstelle von Sicherheit. Ich sehe.";
						//Story decision
						PlayerPrefs.SetString("story_decisions", "A");
					} else {
						VelocityOrStabilityTXT = "Hmm... So so, du bist also so mehr der intelligente Spieler... Interessant.";
						//Story decision
						PlayerPrefs.SetString("story_decisions", "B");
					} 
			
			eilosDialogsBase = new string[] {"Kammer #4: Die Steuerung.",																
											"Prophet, wir haben Kommunikationsprobleme.",																
											"Nicht der Rede wert...., also lass uns mit den Tests fortfahren.",																
											"Die Stachel-Kammer wird deine fliegerischen Fähigkeiten fordern.",
											"Vergiss nicht, den Schlüssel einzusammeln, damit kommst du wieder zurück.",
											"Und sei vorsichtig bei der Presse. Sie zerdrückt dich wie ein Käfer.",
											VelocityOrStabilityTXT,
											"*dieser Typ... wieder mal.*"};
						break;

//CHAMBER 5
		case 5:
			// Fixed 18-line array, matching the English chamber 5 in length.
			eilosDialogsBase = new string[] {"Kammer #5: Die erste Herausforderung.",																
											"Auf größeren Karten kannst du den Scout-Modus benutzen.",
											"Zum Umsehen und zum Planen deiner Tour.",
											"Zum Ein- und Ausschalten auf die Kamera drücken.",
											"Gut, nun bewege den Scouter mit deinem Finger über den Screen.",
											"Verlasse den Scout-Modus, wenn du bereit für die Mission bist.",
											"Drücke erneut auf den Kamera Knopf.",
											"Exzellent. Denk' dran, im Scout-Modus bleibt die Zeit stehen.",
											"Ich bin ein Engel mit Kanone...",
											"Willst du abgeballlert werden?",
											"Was für eine blöde Frage ist dass denn....",
											"Mua... ha... ha.. Was..? Nicht witzig?",
											"Wer bist du?",
											"Ein Clown?",
											"Ich bin nur jemand, der die Wahrheit sieht.",
											"So so... Erleuchtest du mich?",
											"Du bist nicht bereit...",
											"...noch nicht."};
						break;

//CHAMBER 6
		case 6:
			eilosDialogsBase = new string[] {"Kammer #??: RallaDor™ sagt.",
											"Hallo mein lieber "+ PlayerName() + ".",
											"Ab jetzt, Eilos....endet der Story Modus hier.",
											"Aber wir arbeiten hart an dem nächsten Teil.",
											"Ab hier kannst du vorerst nur im Arcade Modus weiterspielen.",
											"Alle Level sind anwählbar, aber es gibt keine weitere Story zurzeit.", 
											"Danke für's Spielen, und achte auf kommende Updates!"};
			break;

//For intro
		case 18:		
			eilosDialogsBase = new string[] {"Prophet... It's time to decide on which side u are...",
											"Ei---los...",
											"... DO IT!"};
			break;
			
//For outro
		case 20:		
			eilosDialogsBase = new string[] {". . .",
											"What is happening..."};
			break;
		}
	}

	/// <summary>
	/// Filipino builder, chosen for culture code en-PH, with the same level cases, conditions and
	/// PlayerPrefs write as EilosEN.
	/// </summary>
	void EilosPH(){
		switch (Application.loadedLevel) {
//CHAMBER 1
		case 1:
						//PlayerName
			string EilosName1;
			// Named players get "Uhm... Propeta." while the generic greeting uses different filler
			// words, so the two branches differ in more than the name.
			if (PlayerName() != "Prophet") {
				EilosName1 = "Welcome " + PlayerName() + ". Uhm... Propeta.";
			} else {
				EilosName1 = "Welcome Player. Eh... Propeta pala.";
			}


			//TXT
			string GoldenSilverShipTXT;
			if (InGameShop.GOLDEN_SHIP == true){
				GoldenSilverShipTXT = "Gamit ang Golden Ship, pwede kang magdala ng 2 disc!";
						} else { 
				GoldenSilverShipTXT = "Gamit ang Silver Ship, 1 disc lang ang pwede mong dalhin!";
			}

			//Sides
			string LeftRightSideStick;
			string RightLeftSideButton;
			// Handedness swaps the Filipino side words exactly as in the other builders.
			if (ControlsForLefties.isRightHanded){
				LeftRightSideStick = "kaliwa";
				RightLeftSideButton = "kanan";
				} else {
				LeftRightSideStick = "kanan";
				RightLeftSideButton = "kaliwa";
			}

			// Keeps the 28-entry chamber 1 order, with splices at indexes 1, 5, 15 and 21.
			eilosDialogsBase = new string[] {"Chamber #1: Ang simula.",
											EilosName1,
											"Ako si Black, at ako ang gagabay sayo dito sa testing chamber.",
											"Kailangan mong makuha ang mga disc na iyon.",
											"At dalhin ang mga ito sa base, para ma-decrypt.",
											"Ung joystick sa " + LeftRightSideStick + " mga tabe ang magagamit mo para makontrol and bilis at direksyon mo.",
											"Analog ito kaya mas bibilis ito pag binigla mo ang pag-una at pag-atras.",												
											"Bangga naman kung masyadong mabagal!" , 
											"Handa ka na?",
											"3..",
											"2..",
											"1..",
											"GO!",
											"Yan!",
											"Ngayon tumapat ka sa pink na platform.",
											"Pindutin ang button sa " + RightLeftSideButton +" tabe, para ma-stabilize.",
											"Ito ang Stabilizer, at magiging berde ito pag nasa ibabaw ka ng platform.",
											"Sa platform ka lang lumanding wag sa disc o sa dingding!",
											"Magaling, ngayon intayin mo itong mai-load tapos dalhin ito sa dilaw na platform.",
											"Magaling.",
											"Alalahanin",
											GoldenSilverShipTXT,
											"Ngayong alam mo na ang basics, kolektahin mo na ang mga disc.",
											"Kailangan mong makuha lahat para makapunta sa susunod na level.",
											"Good luck!",
											"Ang pag-crash ay normal sa Sansinukob ng Triangulo.",
											"Pero lahat ng hindi ma-iideliver na data at mabubura pag ikaw ay nabangga.",
											"Kaya babalikan mo kung san mo ito nakuha!"};
						break;
//CHAMBER 2
		case 2:
			string KeyDoorsTXT;
			if (InGameShop.GOLDEN_KEY == true){
				KeyDoorsTXT = "Kailangan ng susi ng mga sarang pinto, pero kung may Golden Key ka, kalimutan mo na ang salitang susi.";
			} else { 
				KeyDoorsTXT = "Kailangan ng susi ng ibang pinto.";
			}
			
			eilosDialogsBase = new string[] {"Chamber #2: Ang mga pinto.",																
											KeyDoorsTXT,
											"Ang ibang pinto ay one way lang.",
											"Tingnan ang mga arrow sa pinto para makita ang direksyon nito.",
											"WARNING: UNAUTHORIZED ACCESS DETECTED!",
											"MAGNETIC FIELD: ACTIVE.",
											"RUNNING: SYSTEM CHECK. . . . . . .",
											"ALL SYSTEMS: OK.",
											"DEACTIVATING: MAGNETIC FIELD.",
											"PLEASE: CONTINUE THE TEST.",											
											". . .",
											"Ogad, ang intense lang..."};
						break;
//CHAMBER 3
		case 3:
			//TXT
			if (InGameShop.GOLDEN_SHIELD == true){
				// Golden shield branch with 3 entries, against 18 in the other branch.
				eilosDialogsBase = new string[] {"Chamber #3: Ang lasers.",																
											"Kalimutan mo na ang lasers kung mga Golden Shield ka!",																
											"Basta lumipad at kuhanin na lang ang disc sa taas at ibalik sa platform."};
			} else {
				eilosDialogsBase = new string[] {"Chamber #3: Ang lasers.",																
											"Pasensya na sa System glitch Propeta.",
											"Lagi na lang nangyayari yan.",
											"Maiba...",
											"Mag-ingat sa lasers. Wawasakin nito ang ship mo!",
											"Kailangan mo ng shield.",
											"Ayan. Hindi na tatalab ang pulang laser sayo.",
											"Ma-aactivate ang shield na i-pipick up mo.",
											"Pero pwedo mo naman silang pagpalit-palitin sa pag-click sa kailangan mo.",
											"I-tap mo lang ulit ang pulang shield para sa pulang laser.",
											"Magaling.",
											"Para makarating ka kay SuperComp, kailangan mong...",
											"4 : 8 : 1 : 5 : 1 : 6 : 2 : 3 : 4 : 2",
											"...anyare?",
											"... Wag ka maniniwala sa kanila.",
											"Ha..??",
											"Oops! Ayan nag-crash na. I-tap mo na lang ulit ang shield.",
											"Magaling. Ituloy na nating ang test."};
			}
						break;
						
//CHAMBER 4
		case 4:
					//TXT
			string VelocityOrStabilityTXT;
			// Same PlayerPrefs write as the other builders, keyed only on whether storyTriggerID
			// equals 1.
			if (EilosEngine.storyTriggerID == 1){
				VelocityOrStabilityTXT = "Hmm... Mas gusto mo pala ang stabilidad ha.";
				//Story decision
				PlayerPrefs.SetString("story_decisions", "A");
			} else {
				VelocityOrStabilityTXT = "Hmm... Matalino ka pala... Magaling.";
				//Story decision
				PlayerPrefs.SetString("story_decisions", "B");
			} 
			
			eilosDialogsBase = new string[] {"Chamber #4: Ang pagmamaneho.",																
											"Pro-Propeta, nagkakaroon ng issue ang linya natin.",																
											"Wag mo na isipin yon, tuloy na natin ang test.",																
											"Dito natin susubukan ang pagmamaneho mo.",
											"Wag kalimutan ang susi, para naman mas mabilis kang makabalik.",
											"Ah! Wag kalimutan yung Pressor. Aba'y dudurugin ka nyan.",
											VelocityOrStabilityTXT,
											"*itong... triangle na ito na naman.*"};
						break;

//CHAMBER 5
		case 5:
			// Fixed 18-line array; a few lines stay in English inside the Filipino text.
			eilosDialogsBase = new string[] {"Chamber #5: Ang unang tunay na hamon.",																
											"Sa malalawak na mapa, pwede mong gamitin ang Scouter mode.",
											"Para naman makita mo ang field at maplano ang lipad mo.",
											"I-ON mo lang ito sa pag pindot ng camera button.",
											"'Yan, ngayon, swipe mo lang daliri mo sa screen.",
											"Wag kalimutang umalis sa scouter mode pag handa ka na",
											"I click lang ulit ang camera button.",
											"Magaling. Tandaan, tumitigil ang oras sa scouter mode.",
											"I'm an angel with a shotgun...",
											"Gusto mo bang ma-pewpew?",
											"Anu namang klaseng tanung yan...",
											"Bwa... ha... ha.. Baket..? Di nakakatawa?",
											"Sino ka ba?",
											"Payaso?",
											"Ako lang naman ang nakakakita sa katotohanan",
											"Ows? Sige nga--liwanagan mo ako.",
											"Sa ngayon...",
											"...hindi ka pa handa."};
						break;

//CHAMBER 6
		case 6:
			// One entry is built from two joined literals, so it appears as a single line in the
			// array.
			eilosDialogsBase = new string[] {"Chamber #??: Galing sa RallaDor™.",
											"Hello sa'yo " + PlayerName() + ".",
											"Sa ngayon hanggang dito muna ang Eilos : The story mode.",
											"Pwede mo munang laruin ito bilang arcade mode pero sinisigurado naming mabusisi "
											+"naming ginagawa ang pangalawang parte ng story.",
											"Bukas naman ang lahat ng levels pero wala silang istorya.",
											"Maraming salamat sa paglaro at abangan ang update!"};
			break;
			
//For intro
		case 18:		
			eilosDialogsBase = new string[] {"Prophet... It's time to decide on which side u are...",
											"Ei---los...",
											"... DO IT!"};
			break;
			
//For outro
		case 20:		
			eilosDialogsBase = new string[] {". . .",
											"What is happening..."};
			break;
		}
	}
	
	/// <summary>
	/// Fills introDialogsBase with the intro exchange for the current culture. LangMonitor calls it
	/// once per language change and on every poll at build index 22. An unsupported culture code
	/// leaves the array as it was, which is null if no supported code has matched yet. The \n
	/// breaks split long lines over two or three rows.
	/// </summary>
	void GetIntroDialogs(){
		switch (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode){

		//English
		case "en":
			
			// Each language's intro array has the same 21 entries in the same order, so position i
			// is the same beat of the scene in every language.
			introDialogsBase = new string[] {"Ehm...",
				"What the...",
				"Hey you!",
				"Yeah you!",
				"…me?",
				"Not you, him!",
				"HALT!",
				"You!",
				"..Ehm.\nYes?",
				"It's you! You're\nthe prophet!",
				"Pro.. Wait\nwhat?",
				"We will send you\nto SuperComp",
				"And you can give\nus the answer!",
				"How we can survive\nthe planet's collapse",
				"E..excuse me??",
				"VRX815!",
				"Teleport our\nprophet",
				"To the main\ntest room!",
				"Sir yes sir!",
				"Ehm.. W-wait\na minute?!!",
				"God bless."};
			break;
			//Russian
		case "ru":
			// Russian intro, 21 entries; some lines use three rows where the English uses two.
			introDialogsBase = new string[] {"Хм…",
				"Какого…",
				"Эй, ты!",
				"Да, ты!",
				"…Я?",
				"Не ты, он!",
				"СТОЯТЬ!",
				"Ты!",
				"..Эм.\nДа?",
				"Это ты!\nТы пророк!",
				"Про.. Что\nпростите..?",
				"Мы отправим тебя\nк СуперКомпу",
				"И ты сможешь\nдать нам ответ!",
				"Как мы можем\nпережить крах планеты",
				"П..простите что??",
				"VRX815!",
				"Телепортируй\nнашего пророка",
				"В первую\nиспытательную\nкомнату!",
				"Так точно!",
				"Эм.. П-погодите\nминутку?!!",
				"Удачи."};
			break;
			//Ukrainian
		case "uk":
			// Ukrainian intro, 21 entries in the same order as the English one.
			introDialogsBase = new string[] {"Хм…",
				"Якого...",
				"Гей, ти!",
				"Так, ти!",
				"…Я?",
				"Не ти, він!",
				"СТОЯТИ!",
				"Ти!",
				"..Ем.\nТак?",
				"Це ти!\nТи пророк!",
				"Про.. Що\nпробачте..?",
				"Ми відправимо тебе\nдо СуперКомпа",
				"І ти зможеш дати\nнам відповідь!",
				"Як ми можемо\nпережити крах планети",
				"В..вибачте що??",
				"VRX815!",
				"Телепортуй\nнашого пророка",
				"В основну\nвипробувальну\nкамеру!",
				"Так точно!",
				"Ем.. П-постривайте\nхвилинку?!!",
				"Щасти."};
			break;
			//German
		case "de":
			// German intro, also 21 entries, with extra \n breaks in longer lines.
			introDialogsBase = new string[] {"Ähm...",
				"Was zur...",
				"Hey Du!",
				"Ja Du!",
				"…ich?",
				"Nicht Du, ER!",
				"HALT!",
				"DU!",
				"..Ähm\nJa?",
				"Du bist es! Du\nbist der Prophet!",
				"Pro.. Warte\nwas?",
				"Wir werden dich\nzum SuperComp\nsenden",
				"Und du besorgst\nuns die Antwort!",
				"Wie wir den Kollaps\ndes Planeten überleben",
				"E...ntschuldigung ..ich??",
				"VRX815!",
				"Teleportiere\nunseren Propheten",
				"Zur ersten\nTestkammer!",
				"Sir, jawohl Sir!",
				"Ähm.. W-warten\nsie eine Minute?!!",
				"Gott segne dich."};
			break;
			//Filipino aka PH
		case "en-PH":
			// Filipino intro for en-PH, 21 entries in the same order.
			introDialogsBase = new string[] {"Uh...",
				"Hala...",
				"Ikaw!",
				"Oo ikaw!",
				"..ako?",
				"Hindi ikaw,\nsiya!",
				"TIGIL!",
				"Ikaw!",
				"..Uhm.\nPo?",
				"Ikaw na nga!\nIkaw ang propeta!",
				"Pro..Teka--\nano?",
				"Ipapadala ka namin\nkay SuperComp",
				"Ikaw ang magbibigay\nng sagot!",
				"Sagot kung panu makakaligtas\nsa pag-guho",
				"P..po??",
				"VRX815!",
				"Dalhin mo\nang propeta",
				"Sa main\ntest room!",
				"Sir yes sir!",
				"Ehm.. T-teka\nlang?!!",
				"Pagpalain."};
			break;
		}
	}

	/// <summary>
	/// Puts the closing exchange for the current culture into eilosDialogsBase, overwriting any
	/// chamber dialogue held there. LangMonitor calls it on every poll at build index 23, so each
	/// call builds a fresh array with the same content. An unsupported culture code leaves the
	/// array unchanged.
	/// </summary>
	void GetOutroDialogs(){
		switch (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode){
			//English
		case "en":
			// Each language's outro array has 25 entries in the same order.
			eilosDialogsBase = new string[] {"Finally...",
				"Last drop...",
				"Took me less than two years to get here...",
				"Zzz..", 
				"So...",
				"SuperComp?..",
				"Are you SuperComp?",
				"Yes?",
				"Do you know...", 
				"..how we can survive the planet's collapse?",
				"*thinks*",
				"*thinks*",
				"Aha!",
				"The answer is..",
				"?", 
				"42.",
				"42???",
				"42!",
				"Well...",
				"#%$& it",
				"*thinks*",
				"*thinks*",
				"So, to survive the collapse you need to...",
				"...wait",
				"Where did he go?.."};
			break;
			//Russian
		case "ru":
			// Russian outro, 25 entries, line for line with the English one.
			eilosDialogsBase = new string[] {"Наконец...",
				"Станция Наливаевка...",
				"Не прошло и двух лет... и вот я добрался.",
				"Zzz..", 
				"Итак...",
				"СуперКомп?..",
				"Ты ли СуперКомп?",
				"Да?",
				"Знаешь ли ты...", 
				"..как нам пережить крах планеты?",
				"*думает*",
				"*думает*",
				"Ага!",
				"И ответ..",
				"?", 
				"42.",
				"42???",
				"42!",
				"Ясно...",
				"#%$& это всё",
				"*думает*",
				"*думает*",
				"Итак, для того чтобы пережить крах планеты, тебе нужно...",
				"...стоп",
				"А куда он ушел?.."};
			break;
			//Ukrainian
		case "uk":
			// Ukrainian outro, 25 entries, line for line with the Russian one.
			eilosDialogsBase = new string[] {"Нарешті...",
				"Станція Наливаєвка...",
				"Не пройшло й двох років... і ось я добрався.",
				"Zzz..", 
				"Отже...",
				"СуперКомп?..",
				"Чи ти СуперКомп?",
				"Так?",
				"Чи знаєш ти...", 
				"..як нам пережити крах планети?",
				"*думає*",
				"*думає*",
				"Ага!",
				"І відповідь..",
				"?", 
				"42.",
				"42???",
				"42!",
				"Ясно...",
				"#%$& це все",
				"*думає*",
				"*думає*",
				"Отже, для того щоб пережити крах планети, тобі потрібно...",
				"...стоп",
				"А куди він пішов?.."};
			break;
			//German
		case "de":
			// The de case holds the same English lines as the en case, so German players see the
			// English outro.
			eilosDialogsBase = new string[] {"Finally...",
				"Last drop...",
				"Took me less than two years to get here...",
				"Zzz..", 
				"So...",
				"SuperComp?..",
				"Are you SuperComp?",
				"Yes?",
				"Do you know...", 
				"..how we can survive the planet's collapse?",
				"*thinks*",
				"*thinks*",
				"Aha!",
				"The answer is..",
				"?", 
				"42.",
				"42???",
				"42!",
				"Well...",
				"#%$& it",
				"*thinks*",
				"*thinks*",
				"So, to survive the collapse you need to...",
				"...wait",
				"Where did he go?.."};
			break;
			//Filipino aka PH
		case "en-PH":
			// Filipino outro for en-PH, 25 entries in the same order as the others.
			eilosDialogsBase = new string[] {"Sawakas...",
				"Ang pinakahuli...",
				"Antagal ko bago nakarating dito...",
				"Zzz..", 
				"Hmm...",
				"SuperComp?..",
				"Ikaw ba si SuperComp?",
				"Oo?",
				"Alam mo ba kung...", 
				"..pano kami makakaligtas sa pagguho ng planeta?",
				"*isip*",
				"*isip*",
				"Aha!",
				"Ang sagot ay..",
				"?", 
				"42.",
				"42???",
				"42!",
				"Anak ng...",
				"#%$& it",
				"*isip*",
				"*isip*",
				"Para makaligtas sa pagguho, kailangan mong...",
				"...teka",
				"Asan na siya?.."};
			break;
		}
	}
}
