using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 14 to 27: the loading screen and the game, reached from the menu as a player does.</summary>
public class GameTests : SessionTest
{
	static readonly string[] AnimalButtons = { "Player1Btn", "JaguarBtn", "LeopardBtn" };

	/// <summary>Plays from the menu into quest mode with the animal's saved quest and score.</summary>
	string StartQuest (int player, int quest = 0, int score = 0)
	{
		PlayerPrefs.SetInt ("activeJaguar", player > 0 ? 1 : 0);
		PlayerPrefs.SetInt ("activeLeopard", player > 1 ? 1 : 0);
		PlayerPrefs.SetInt ($"Player{player + 1}Quest", quest);
		PlayerPrefs.SetInt ("Score", score);
		return Run ("click PlayBtn", "click " + AnimalButtons [player], "click SelectGameBtn", "click ShopPlayBtn", "wait 1.6");
	}

	string Eat (string carcass) => Run ($"enter {carcass}", "hold E", "wait 1.84", "release E", $"leave {carcass}");

	static GameObject Hero => GameObject.FindGameObjectWithTag ("Player");

	static StatusC Status => Hero.GetComponent<StatusC> ();

	[Fact]
	public void LoadingShowsATipThenTheGame ()
	{
		Run ("click PlayBtn", "click Player1Btn", "click SelectGameBtn", "click ShopPlayBtn");
		Assert.DoesNotContain ("BigCats", Run ("wait 1.48"));
		Assert.Contains (GameObject.Find ("TipsPnl").GetComponent<Image> ().sprite.name, new [] { "Tip1", "Tip2", "Tip3" });
		Assert.Contains ("scene BigCats", Run ("wait 0.04"));
	}

	[Fact]
	public void QuestModeStartsWhereTheAnimalLeftOff ()
	{
		PlayerPrefs.SetInt ("Animal2Skin2", 1);
		PlayerPrefs.SetInt ("activeJaguar", 1);
		Assert.Contains ("interstitial 1", Run ("click PlayBtn", "click JaguarBtn", "click SelectGameBtn", "click NextBtn", "click ShopPlayBtn", "wait 1.6"));
		Assert.Equal ("Hero2(Clone)", Hero.name);
		Assert.Equal ("Animal2Skin2", GameObject.Find ("Body").GetComponent<Renderer> ().material.mainTexture.name);
		Assert.Equal (100, Hero.transform.position.x);
		Assert.Equal ("1/15", TextOf ("QuestName"));
		Assert.Equal ("Quest 1: kill an enemy and eat", TextOf ("QuestDiscription"));
		Assert.True (Shown ("Quest1"));

		Restart ();
		PlayerPrefs.SetFloat ("PlayerPositionX", 7);
		StartQuest (1, 5, 700);
		Assert.Equal ("6/15", TextOf ("QuestName"));
		Assert.Equal ("700", TextOf ("CurrentScore"));
		Assert.Equal (new Vector3 (7, 60.3f, 480), Hero.transform.position);
		Assert.True (Shown ("Quest6"));

		Restart ();
		StartQuest (1, 15);
		Assert.Equal ("1/15", TextOf ("QuestName"));
		Assert.Equal (100, Hero.transform.position.x);
	}

	[Fact]
	public void AQuestCompletesWhenEveryTargetIsMet ()
	{
		StartQuest (0);
		Eat ("Prey1");
		Assert.Equal ("50", TextOf ("CurrentScore"));
		Run ("wait 3");
		Assert.False (Shown ("SuccessPanel"));
		Run ("set QuestManager.enemyDead 1", "wait 2.48");
		Assert.False (Shown ("SuccessPanel"));
		Run ("wait 0.02");
		Assert.True (Shown ("SuccessPanel"));
		Assert.Equal ("LEVEL UP", TextOf ("QuestDiscription"));
		Assert.Equal ("250", TextOf ("Score"));
		Assert.Equal (1, Time.timeScale);
		Run ("wait 1.5");
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void NextQuestSavesAndMovesOn ()
	{
		StartQuest (0, 11, 1000);
		Run ("set QuestManager.enemyDead 1");
		Eat ("Prey12");
		Run ("wait 4.1", "set StatusC.health 170");
		Assert.Contains ("interstitial 3", Run ("click NextBtn"));
		Assert.Equal (12, PlayerPrefs.GetInt ("Player1Quest"));
		Assert.Equal (1250, PlayerPrefs.GetInt ("Score"));
		Assert.True (Shown ("Quest13"));
		Assert.False (Shown ("Quest12") || Shown ("SuccessPanel"));
		Assert.Equal ("Quest 13: kill an enemy and eat", TextOf ("QuestDiscription"));
		Assert.Equal (200, Status.health);
		Assert.Equal (300, Hero.transform.position.x);
		Assert.Equal (1, Time.timeScale);

		// Next before the game freezes behind the panel: the next quest does not freeze.
		Run ("set QuestManager.enemyDead 1");
		Eat ("Prey13");
		Run ("wait 2.6", "click NextBtn", "wait 1.5");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void TheLastQuestEndsTheGameForTheThirdAnimal ()
	{
		StartQuest (0, 14, 2600);
		Run ("set QuestManager.enemyDead 1");
		Eat ("Prey15");
		Run ("wait 2.5");
		Assert.True (Shown ("QuestEndPanel"));
		Assert.Equal ("3600", TextOf ("GameEndScore"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Player1Quest"));
		Assert.Equal (0, PlayerPrefs.GetInt ("gameEnd"));

		Restart ();
		StartQuest (2, 14, 2600);
		Run ("set QuestManager.enemyDead 1");
		Eat ("Prey15");
		Run ("wait 2.6");
		Assert.Equal ("3600", TextOf ("GameEndScore"));
		Assert.Equal ("0", TextOf ("CurrentScore"));
		Assert.Equal (1, PlayerPrefs.GetInt ("gameEnd"));
		Assert.Equal (0, PlayerPrefs.GetInt ("activeJaguar"));
		Assert.Equal (0, PlayerPrefs.GetInt ("activeLeopard"));
	}

	[Fact]
	public void AnimalsUnlockFromQuestTen ()
	{
		StartQuest (0, 8);
		Assert.Equal (0, PlayerPrefs.GetInt ("activeJaguar"));
		Restart ();
		StartQuest (0, 9);
		Assert.Equal (1, PlayerPrefs.GetInt ("activeJaguar"));
		Assert.Equal (0, PlayerPrefs.GetInt ("activeLeopard"));
		Restart ();
		StartQuest (1, 9);
		Assert.Equal (1, PlayerPrefs.GetInt ("activeLeopard"));
	}

	[Fact]
	public void EatingACarcassCountsAMeal ()
	{
		StartQuest (0);
		Assert.False (Shown ("Home"));
		Run ("set GamePlay.checkDead Prey1", "enter Prey1");
		Assert.True (Shown ("EatBtn"));
		Run ("set StatusC.health 170", "hold E", "wait 1.78");
		Assert.True (Shown ("Prey1") && Shown ("EatBarPanel"));
		Run ("wait 0.04");
		Assert.False (Shown ("Prey1") || Shown ("EatBtn"));
		Assert.Equal (1, GamePlay.EatCount);
		Assert.Equal (200, Status.health);
		Assert.Equal ("50", TextOf ("CurrentScore"));
		Run ("release E");
	}

	[Fact]
	public void FoodIsCarriedHomeInTheCarryQuest ()
	{
		StartQuest (0, 8, 100);
		Run ("enter Home", "hold P", "release P", "wait 0.5", "hold E", "wait 2", "release E", "hold F", "release F", "leave Home");
		Assert.True (Shown ("Home"));
		Assert.False (Shown ("FoodInMouth") || Shown ("FoodAtHome(Clone)"));
		Assert.Equal (0, GamePlay.EatCount);
		Assert.Equal (0, GamePlay.DropCount);

		Run ("set GamePlay.checkDead Prey9", "enter Prey9");
		Assert.True (Shown ("PickBtn"));
		Run ("hold P", "release P", "wait 0.5", "leave Prey9");
		Assert.True (Shown ("FoodInMouth"));
		Assert.False (Shown ("Prey9"));
		Run ("enter Home");
		Assert.True (Shown ("DropBtn"));
		Run ("hold F", "release F");
		Assert.True (Shown ("FoodAtHome(Clone)"));
		Assert.False (Shown ("FoodInMouth") || Shown ("DropBtn"));
		Assert.Equal (1, GamePlay.DropCount);
		Assert.Equal ("150", TextOf ("CurrentScore"));
	}

	[Fact]
	public void TheMatesDeathFailsTheQuest ()
	{
		StartQuest (0, 2, 300);
		Run ("set GamePlay.mateIsDead true");
		Assert.True (Shown ("FailurePanel"));
		Assert.Equal ("300", TextOf ("ScoreOnFail"));
		Assert.False (GameObject.Find ("PauseBtn").GetComponent<Button> ().interactable || Shown ("Map"));
		Run ("wait 2.5");
		Assert.Equal (0, Time.timeScale);
		var output = Run ("click RetryBtn");
		Assert.Contains ("interstitial 2", output);
		Assert.Contains ("scene BigCats", output);
		Assert.Equal (2, PlayerPrefs.GetInt ("currentQuest"));
		Run ("wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("FailurePanel") || GamePlay.mateIsDead);
	}

	[Fact]
	public void PauseResumeAndGoHome ()
	{
		StartQuest (0, 3, 300);
		Run ("click PauseBtn");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown ("PausePanel"));
		Run ("click ResumeBtn");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("PausePanel"));
		Run ("set QuestManager.currentScore 350", "click PauseBtn");
		Assert.Contains ("scene MainMenu", Run ("click PauseHomeBtn"));
		Assert.Equal (3, PlayerPrefs.GetInt ("currentQuest"));
		Assert.Equal (350, PlayerPrefs.GetInt ("Score"));
		Assert.Equal (445, PlayerPrefs.GetFloat ("PlayerPositionX"));
		Assert.True (Shown ("MainPanel"));
	}

	[Fact]
	public void FreeModeHasNoQuest ()
	{
		PlayerPrefs.SetInt ("Score", 500);
		Run ("click PlayBtn", "click Player1Btn", "click FreeModeBtn", "click ShopPlayBtn", "wait 1.6");
		Assert.Equal ("Survive The Jungle", TextOf ("QuestDiscription"));
		Assert.Equal ("0", TextOf ("CurrentScore"));
		Assert.True (Shown ("FreeMode"));
		Run ("set QuestManager.enemyDead 1");
		Eat ("Deer");
		Run ("wait 3");
		Assert.False (Shown ("Quest1") || Shown ("SuccessPanel"));
	}

	[Fact]
	public void TheDemoTeachesEachMove ()
	{
		Run ("click PlayBtn", "click Player1Btn", "click FreeModeBtn", "click HomeBtn", "click DemoBtn", "wait 1.6");
		Assert.True (Status.immortal && Shown ("DemoMode"));
		Run ("set QuestManager.enemyDead 1");
		Assert.Equal ("Eat a Pray By pressing down Eat Button", TextOf ("QuestDiscription"));
		Eat ("Deer");
		Assert.Equal ("Use FireBolt to Kill Enemies", TextOf ("QuestDiscription"));
		Assert.True (Hero.GetComponent<AttackTriggerC> ().specialAtk.interactable);
		Assert.False (Hero.GetComponent<AttackTriggerC> ().CallHelp.interactable);
		Run ("set QuestManager.enemyDead 3");
		Assert.False (Hero.GetComponent<AttackTriggerC> ().specialAtk.interactable);
		Assert.True (Hero.GetComponent<AttackTriggerC> ().CallHelp.interactable);
		Run ("set QuestManager.enemyDead 5");
		Assert.Equal ("Congratulations", TextOf ("QuestDiscription"));
		Assert.True (Shown ("DemoEndPanel"));
	}

	[Fact]
	public void TheHealthBarEasesTowardHealth ()
	{
		StartQuest (0);
		Run ("set StatusC.health 50", "wait 0.02");
		Assert.InRange (GameObject.Find ("HealthBar").GetComponent<Image> ().fillAmount, 0.5f, 0.99f);
		Run ("wait 5");
		Assert.Equal (0.25f, GameObject.Find ("HealthBar").GetComponent<Image> ().fillAmount, 2);
	}

	[Fact]
	public void EnemiesSpawnEveryFifteenSecondsUpToTheLimit ()
	{
		StartQuest (0);
		int Enemies () => GameObject.Find ("Spawner").transform.children.Count (t => t.gameObject.name == "Hyena(Clone)");
		Run ("wait 14.9");
		Assert.Equal (0, Enemies ());
		Run ("wait 0.04");
		Assert.Equal (1, Enemies ());
		Run ("wait 60");
		Assert.Equal (3, Enemies ());
	}
}
