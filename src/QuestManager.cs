/*
 * Runs a per-hero quest run in one scene: Awake reads the chosen hero and that hero's saved quest
 * index from PlayerPrefs, spawns and skins the hero, and picks free, demo or quest mode. In quest
 * mode, Update compares the kill, eat and drop counters against the current quest's targets. Once
 * all three are met, a delayed coroutine calls QuestCompleted, which advances the index, adds
 * score and shows a panel. NextQuest stores progress and activates the next quest object, while
 * RetryQuest and GotoHome save and then load a scene. Demo mode instead steps through a four-stage
 * tutorial, and the eat and drop counters are static fields on GamePlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Per-hero data; Quest, QuestObjective and the three target arrays are all indexed by
/// currentQuest, so each needs at least as many entries as Quest.
/// </summary>
[System.Serializable]

public class QuestSetting
{
	public GameObject Hero;
	public GameObject[] Quest;
	public Texture[] PlayerTexture;
	/// <summary>
	/// Overwritten in Awake with the renderer found by the "heroBody" tag.
	/// </summary>
	public Renderer heroBody;
	public string[] QuestObjective;
	public int[] EnemyKillInLevel;
	public int[] EnemyEatInLevel;
	public int[] FoodDropInLevel;
}

public class QuestManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by the saved "Player" value; only 0, 1 and 2 change currentPlayer, and any other
	/// value leaves its Inspector value.
	/// </summary>
	public QuestSetting[] Player = new QuestSetting[3];
	public GameObject QuestPanel;
	private GameObject[] Quest;
	public GameObject freeMode;
	public GameObject demoMode;
	/// <summary>
	/// Ensures the completion coroutine starts only once per quest; NextQuest and loadQuest clear
	/// it.
	/// </summary>
	public bool temp = false;
	/// <summary>
	/// Keeps wait from calling QuestCompleted a second time for the same quest.
	/// </summary>
	public bool isCompleted = false;
	/// <summary>
	/// Static, so it is shared by all instances and keeps its value across scene loads; when true,
	/// Awake enters free mode and Update skips the quest checks.
	/// </summary>
	public static bool freeModeActive = false;
	public int currentPlayer;
	public Transform startPos;
	public Transform activePlayerAt;
	private GamePlay game;
	public int currentQuest = 0;
	private int i;
	private StatusC status;
	public Text QuestDiscription;
	private string[] QuestObjective;
	public Text QuestName;
	public GameObject SuccessPanel;
	public GameObject QuestEndPanel;
	public GameObject YouDiedPanel;
	public GameObject demoEndPanel;
	public GameObject pausePanel;
	public GameObject FailurePanel;
	public Animator questAnim;
	private bool skybox = true;
	public int enemyDead;
	/// <summary>
	/// Demo tutorial stage, starting at 1; each demo branch in Update fires only at its stage and
	/// then advances it.
	/// </summary>
	private int isPlayed = 1;
	public GameObject Home;
	public GameObject Egg;
	public GameObject ActivePlayer;
	public Text score;
	public Text scoreOnFail;
	public Text GameEndScore;
	public Text CurrentScore;
	public AudioSource sound;
	/// <summary>
	/// Static; Awake reloads it from "Score", and free mode zeroes it.
	/// </summary>
	public static int currentScore = 0;
	public Button pasuseBtn;
	public Renderer rend;
	private float sec = 0;
	private int sky;
	private int textureValue;
	public Texture heroDB;

	void Awake ()
	{
		sound = GetComponent<AudioSource> ();
		textureValue = PlayerPrefs.GetInt ("setTexture");
		// Copies the selected hero's own saved index into the shared "currentQuest" key, which is
		// read back further down.
		if (PlayerPrefs.GetInt ("Player") == 0) {
			currentPlayer = 0;
			PlayerPrefs.SetInt ("currentQuest", PlayerPrefs.GetInt ("Player1Quest"));
		}
		if (PlayerPrefs.GetInt ("Player") == 1) {
			currentPlayer = 1;
			PlayerPrefs.SetInt ("currentQuest", PlayerPrefs.GetInt ("Player2Quest"));
		}
		if (PlayerPrefs.GetInt ("Player") == 2) {
			currentPlayer = 2;
			PlayerPrefs.SetInt ("currentQuest", PlayerPrefs.GetInt ("Player3Quest"));
		}
		
		currentScore = PlayerPrefs.GetInt ("Score");
		// The "heroBody" and "Player" tag lookups below expect to find objects that belong to this
		// spawned hero.
		Instantiate (Player [currentPlayer].Hero, Player [currentPlayer].Hero.transform.position, Player [currentPlayer].Hero.transform.rotation);
		Quest = Player [currentPlayer].Quest;
		QuestObjective = Player [currentPlayer].QuestObjective;
		
		rend = GameObject.FindGameObjectWithTag ("heroBody").GetComponent<Renderer> ();
		
		Player [currentPlayer].heroBody = rend;
		// The saved "setTexture" value must be a valid index into this hero's PlayerTexture array.
		Player [currentPlayer].heroBody.material.mainTexture = Player [currentPlayer].PlayerTexture [textureValue];
		heroDB = Player [currentPlayer].PlayerTexture [textureValue];
		QuestEndPanel.SetActive (false);
		ActivePlayer = GameObject.FindGameObjectWithTag ("Player");
		status = ActivePlayer.GetComponent<StatusC> ();
		currentQuest = PlayerPrefs.GetInt ("currentQuest");
		
		// Resets an out-of-range saved index; for example, with 15 quests a saved value of 15
		// becomes 0.
		if (currentQuest >= Quest.Length) {
			
			PlayerPrefs.SetInt ("currentQuest", 0);
			currentQuest = 0;
		}
		
		// Quest 0 starts at startPos, while later quests restore the saved position and score
		// through SetData.
		if (currentQuest == 0) {
			ActivePlayer.transform.position = startPos.transform.position;
			ActivePlayer.transform.rotation = startPos.transform.rotation;
		} else {
			SetData ();
		}
		// These counters are static and survive scene reloads, so they are zeroed before play
		// begins.
		GamePlay.EatCount = 0;
		GamePlay.DropCount = 0;
		enemyDead = 0;
		game = ActivePlayer.GetComponent<GamePlay> ();
		
		// Free mode takes precedence over demo mode, and quest mode runs only when neither is
		// active.
		if (freeModeActive) {
			freeMode.SetActive (true);
			currentScore = 0;
			QuestDiscription.text = "Survive The Jungle";
		} else if (PlayerPrefs.GetInt ("demo") == 1) {
			demoMode.SetActive (true);
			status.immortal = true;
			QuestDiscription.text = "Use Run Button\nUse Attack Button\nFind and kill an Enemy";
		} else {
		
			loadQuest (currentQuest);
			freeMode.SetActive (false);
			demoMode.SetActive (false);
		}
	}
	void Start ()
	{
		ConsoliAds.Instance.ShowInterstitial (1);
	}
	void Update ()
	{
		
		CurrentScore.text = currentScore.ToString ();
		scoreOnFail.text = currentScore.ToString ();
		

		if (!freeModeActive && PlayerPrefs.GetInt ("demo") != 1) {

			// All three targets must be reached; for example, with targets of 3 kills, 1 eat and 0
			// drops, the third kill after one eat sets temp and schedules completion 2.5 seconds
			// later. The counters are zeroed at once, so later kills start counting toward the
			// next quest.
			if (enemyDead >= Player [currentPlayer].EnemyKillInLevel [currentQuest] && GamePlay.EatCount >= Player [currentPlayer].EnemyEatInLevel [currentQuest] && GamePlay.DropCount >= Player [currentPlayer].FoodDropInLevel [currentQuest]  && !temp) {
					temp = true;
					StartCoroutine (wait (2.5f));
					enemyDead =0;
					GamePlay.EatCount =0;
					GamePlay.DropCount =0;

			}

			// From quest index 9 on, the first hero unlocks the jaguar and the jaguar unlocks the
			// leopard; the flags are written every frame.
			if (currentPlayer == 0 && currentQuest >= 9) {
				PlayerPrefs.SetInt ("activeJaguar", 1);
			}
			if (currentPlayer == 1 && currentQuest >= 9) {
				
				PlayerPrefs.SetInt ("activeLeopard", 1);
			}
		}
		
		// Demo tutorial stages: first kill, then first eat, then three kills, then five kills.
		if (PlayerPrefs.GetInt ("demo") == 1) {
			
			if (enemyDead == 1 && isPlayed == 1) {
		
				questAnim.Play ("QuestSlideR");
				QuestDiscription.text = "Eat a Pray By pressing down Eat Button";
				isPlayed++;
			} else if (enemyDead >= 1 && GamePlay.EatCount == 1 && isPlayed == 2) {
				
				questAnim.Play ("QuestSlideR");
				ActivePlayer.GetComponent<AttackTriggerC> ().specialAtk.interactable = true;
				ActivePlayer.GetComponent<AttackTriggerC> ().CallHelp.interactable = false;
				QuestDiscription.text = "Use FireBolt to Kill Enemies";
				isPlayed++;
			} else if (enemyDead >= 3 && GamePlay.EatCount >= 1 && isPlayed == 3) {
				
				questAnim.Play ("QuestSlideR");
				ActivePlayer.GetComponent<AttackTriggerC> ().specialAtk.interactable = false;
				ActivePlayer.GetComponent<AttackTriggerC> ().CallHelp.interactable = true;
				QuestDiscription.text = "Call your Friends to Fight by Pressing Call help";
				isPlayed++;
			} else if (enemyDead >= 5 && isPlayed == 4) {
				QuestDiscription.text = "Congratulations";
				demoEndPanel.SetActive (true);
			}
		}
	}
	public void QuestCompleted ()
	{
		// On the final quest, the hero's saved progress goes back to 0. For the third hero, it
		// also sets "gameEnd", clears both unlock flags and zeroes the score.
		if (currentQuest == Quest.Length - 1) {
			QuestEndPanel.SetActive (true);
			// Shows the stored "Score" plus 1000, not currentScore.
			GameEndScore.text = (PlayerPrefs.GetInt("Score")+1000).ToString();
			PlayerPrefs.SetInt ("currentQuest", 0);
			currentQuest = 0;
			if (PlayerPrefs.GetInt ("Player") == 0) {
				
				PlayerPrefs.SetInt ("Player1Quest", 0);
			}
			if (PlayerPrefs.GetInt ("Player") == 1) {
				
				PlayerPrefs.SetInt ("Player2Quest", 0);
			}
			if (PlayerPrefs.GetInt ("Player") == 2) {
				
				PlayerPrefs.SetInt ("gameEnd", 1);
				PlayerPrefs.SetInt ("activeJaguar", 0);
				PlayerPrefs.SetInt ("activeLeopard", 0);
				currentScore = 0;
			}
			
		} else {
			// Every quest except the last awards 200 points and disables the pause button while
			// the success panel is shown.
			SuccessPanel.SetActive (true);
			pasuseBtn.interactable = false;
			currentScore += 200;
		}
		currentQuest++;
		QuestDiscription.text = "LEVEL UP";
		score.text = currentScore.ToString ();
		Screen.lockCursor=false;
		// After 1.5 seconds the game freezes behind the panel; NextQuest stops this if it comes
		// first. NextQuest, RetryQuest or GotoHome sets the time scale back to 1.
		StartCoroutine (waitForAnimation ());
	}
	public void NextQuest ()
	{
		// StopAllCoroutines cancels a pending waitForAnimation, so a quick tap keeps the game from
		// freezing after the panel closes.
		ConsoliAds.Instance.ShowInterstitial (3);
		StopAllCoroutines ();
		if (PlayerPrefs.GetInt ("Player") == 0) {
			
			PlayerPrefs.SetInt ("Player1Quest", currentQuest);
		}
		if (PlayerPrefs.GetInt ("Player") == 1) {
			
			PlayerPrefs.SetInt ("Player2Quest", currentQuest);
		}
		if (PlayerPrefs.GetInt ("Player") == 2) {
			
			PlayerPrefs.SetInt ("Player3Quest", currentQuest);
		}
		// Progress and score are stored only here and in saveData; Awake reads them back on the
		// next load.
		PlayerPrefs.SetInt("Score",currentScore);
		SuccessPanel.SetActive (false);
		loadQuest (currentQuest);
		GamePlay.DropCount = 0;
		GamePlay.EatCount = 0;
		temp = false;
		Time.timeScale = 1;
	}
	public void RetryQuest ()
	{
		ConsoliAds.Instance.ShowInterstitial (2);
		FailurePanel.SetActive (false);
		// Saves before reloading the scene so that Awake resumes from the same quest, score and
		// position.
		saveData ();
		Time.timeScale = 1;
		SceneManager.LoadScene ("BigCats");
	}
	/// <summary>
	/// Works from the currentQuest field; the parameter is not read.
	/// </summary>
	void loadQuest (int i)
	{
		Time.timeScale = 1;
		
		if (currentQuest >= Quest.Length) {
			
			currentQuest = 0;
		}
		
		// Only the previous quest object is switched off, so quests are expected to be loaded in
		// order.
		if (currentQuest > 0) {
			Quest [currentQuest - 1].SetActive (false);
		}
		
		Quest [currentQuest].SetActive (true);
		
		QuestName.text = (currentQuest + 1).ToString () + "/15";
		QuestDiscription.text = QuestObjective [currentQuest];
		
		// For the listed quests, the hero is moved to the first active object tagged "PlayerPos",
		// which is looked up after the quest object has been activated.
		if (currentPlayer == 0) {
			if (currentQuest == 9 || currentQuest >= 12) {
				activePlayerAt = GameObject.FindGameObjectWithTag ("PlayerPos").GetComponent<Transform> ();
				ActivePlayer.transform.position = activePlayerAt.transform.position;
				ActivePlayer.transform.rotation = activePlayerAt.transform.rotation;
			}
		}
		
		if (currentPlayer == 1) {
			if (currentQuest == 3 || currentQuest == 8 || currentQuest == 9 || currentQuest >= 11) {
				activePlayerAt = GameObject.FindGameObjectWithTag ("PlayerPos").GetComponent<Transform> ();
				ActivePlayer.transform.position = activePlayerAt.transform.position;
				ActivePlayer.transform.rotation = activePlayerAt.transform.rotation;
			}
		}
		
		if (currentPlayer == 2) {
			if (currentQuest == 1 || currentQuest == 6 || currentQuest == 9 || currentQuest == 10 || currentQuest >= 12) {
				activePlayerAt = GameObject.FindGameObjectWithTag ("PlayerPos").GetComponent<Transform> ();
				ActivePlayer.transform.position = activePlayerAt.transform.position;
				ActivePlayer.transform.rotation = activePlayerAt.transform.rotation;
			}
		}
		
		isCompleted = false;
		temp = false;

		// Heals by 50 only when health is at or below 190, capped at 200; for example, 170 becomes
		// 200 and 195 stays 195.
		if (status.health <= 190) {
			status.health += 50;
			if (status.health > 200) {
				
				status.health = 200;
			}
		}
		pasuseBtn.interactable = true;
		enemyDead = 0;
	}
	public void saveData ()
	{
		// Quest index and score are saved only in quest mode, and the position is saved unless
		// GamePlay.mateIsDead is set.
		if (!freeModeActive && PlayerPrefs.GetInt ("demo") != 1) {
			
			PlayerPrefs.SetInt ("currentQuest", currentQuest);
			PlayerPrefs.SetInt ("Score", currentScore);
		}
		if (!GamePlay.mateIsDead) {

			PlayerPrefs.SetFloat ("PlayerPositionX", ActivePlayer.transform.position.x);
			PlayerPrefs.SetFloat ("PlayerPositionY", ActivePlayer.transform.position.y);
			PlayerPrefs.SetFloat ("PlayerPositionZ", ActivePlayer.transform.position.z);
		}
	}
	public void GotoHome ()
	{
		Time.timeScale = 1;
		// LoadScene takes effect on the next frame, so the lines below still run against this
		// scene.
		SceneManager.LoadScene ("MainMenu");
		PlayerPrefs.SetInt ("demo", 0);
		saveData ();
		FailurePanel.SetActive (false);
		SuccessPanel.SetActive (false);
	}
	public void Pause ()
	{
		pausePanel.SetActive (true);
		// WaitForSeconds uses scaled time, so pending delayed completions also stop while the game
		// is paused.
		Time.timeScale = 0;
	}
	public void Resume ()
	{
		pausePanel.SetActive (false);
		Time.timeScale = 1;
	}
	public void SetData ()
	{
		// These defaults apply when no position has been saved yet.
		Vector3 v = new Vector3 (PlayerPrefs.GetFloat ("PlayerPositionX", 445), PlayerPrefs.GetFloat ("PlayerPositionY", 60.3f), PlayerPrefs.GetFloat ("PlayerPositionZ", 480));
		ActivePlayer.transform.position = v;
		currentScore = PlayerPrefs.GetInt ("Score");
	}
	IEnumerator waitForAnimation ()
	{
		yield return new WaitForSeconds (1.5f);
		Time.timeScale = 0;

	}
	/// <summary>
	/// After the delay, completes the quest once, empties the eat bar if it is at least 90% full,
	/// then closes the GamePlay panels and ends eating.
	/// </summary>
	IEnumerator wait (float x)
	{
		yield return new WaitForSeconds (x);

		if (!isCompleted) {
			isCompleted = true;
			QuestCompleted ();
			if(game.eatBar.fillAmount >=0.9f)
			{
				game.eatBar.fillAmount =0;
			}
		}

		game.shutPanals ();

		game.eating = false;
	}
	IEnumerator stay ()
	{
		
		yield return new WaitForSeconds (1.2f);
		Time.timeScale = 0;
	}
}
