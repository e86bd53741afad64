using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes the way the editor laid them out: objects, components and the
/// references and button listeners between them.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.Scenes ["MainMenu"] = BuildMainMenu;
		Engine.Scenes ["Loading"] = BuildLoading;
		Engine.Scenes ["BigCats"] = BuildBigCats;
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.SetActive (active);
		return go;
	}

	static Button Btn (string name, GameObject parent = null, UnityAction onClick = null)
	{
		var button = Make (name, parent).AddComponent<Button> ();
		if (onClick != null)
			button.onClick.AddListener (onClick);
		return button;
	}

	static Text Txt (string name, GameObject parent = null) => Make (name, parent).AddComponent<Text> ();

	static T[] Named<T> (params string[] names) where T : Object, new() => names.Select (n => new T { name = n }).ToArray ();

	static void BuildMainMenu ()
	{
		var canvas = Make ("Menu");
		var menu = canvas.AddComponent<MainMenu> ();
		canvas.AddComponent<AudioSource> ();
		var main = menu.MainPanel = Make ("MainPanel", canvas);
		var bonus = menu.getBonusPnl = Make ("BonusPnl", canvas, false);
		Btn ("PlayBtn", main, menu.play);
		Btn ("DemoBtn", main, menu.playDemo);
		Btn ("ExitBtn", main, menu.ExitWindow);
		Btn ("RateUsBtn", main, menu.rateUrl);
		Btn ("MoreGamesBtn", main, menu.moregames);
		menu.volumeBtn = Btn ("VolumeBtn", main, menu.triggerAudio);
		menu.volumeBtn.gameObject.AddComponent<Image> ();
		menu.volImg = Named<Sprite> ("Muted", "Sound");
		Btn ("BonusBtn", main, () => { bonus.SetActive (true); main.SetActive (false); });
		var choose = menu.ChoosePlayerPnl = Make ("ChoosePlayerPnl", canvas, false);
		Btn ("Player1Btn", choose, menu.ChoosePlayer1);
		menu.jaguarBtn = Btn ("JaguarBtn", choose, menu.ChoosePlayer2);
		menu.leopardBtn = Btn ("LeopardBtn", choose, menu.ChoosePlayer3);
		menu.playerImage = Named<Sprite> ("Player1", "Jaguar", "Leopard");
		var mode = menu.chooseGame = Make ("ChooseGame", canvas, false);
		menu.SelectGameBtn = Btn ("SelectGameBtn", mode, menu.PlayGame);
		menu.SelectGameBtn.gameObject.AddComponent<Image> ();
		Btn ("FreeModeBtn", mode, menu.PlayFreeMode);
		var rate = menu.Rate = Make ("Rate", canvas, false);
		Btn ("RateNowBtn", rate, menu.RateNow);
		Btn ("RateLaterBtn", rate, menu.Ratelater);
		var exit = menu.Exit = Make ("Exit", canvas, false);
		Btn ("ExitYesBtn", exit, menu.Exityes);
		Btn ("ExitNoBtn", exit, menu.ExitNo);
		Btn ("BonusYesBtn", bonus, menu.YesToBonus);
		Btn ("BonusNoBtn", bonus, menu.NoToBonus);
		Btn ("BonusCloseBtn", bonus, menu.ExitPnl);

		var start = Make ("StartPoint").AddComponent<gameStartPoint> ();
		var inApp = start.inAppCanvas = Make ("InApp", null, false);
		start.menuCanvas = canvas;
		var shop = inApp.AddComponent<inappurchase> ();
		shop.scoretxt = Txt ("Score", inApp);
		shop.Playerprice = Txt ("Price", inApp);
		for (int a = 0; a < 3; a++) {
			shop.playerData [a] = new playerSetting {
				player = Enumerable.Range (1, 3).Select (s => Make ($"Animal{a + 1}Skin{s}", inApp, false)).ToArray (),
				stats = Enumerable.Range (1, 3).Select (s => Make ($"Animal{a + 1}Stats{s}", inApp, false)).ToArray (),
				prices = new [] { 0, 500, 1000 }
			};
		}
		shop.otherThings = new [] { Btn ("BackBtn", inApp, shop.bcktextures).gameObject, Btn ("NextBtn", inApp, shop.nexttextures).gameObject };
		shop.buyy = Btn ("BuyBtn", inApp, shop.openBuyPnl).gameObject;
		shop.playbtn = Btn ("ShopPlayBtn", inApp, shop.play).gameObject;
		Btn ("HomeBtn", inApp, shop.GotoHome);
		Btn ("GetCoinsBtn", inApp, shop.getCoins);
		var buy = shop.BuyPnl = Make ("BuyPnl", inApp, false);
		Btn ("BuyYesBtn", buy, shop.openbuyy);
		Btn ("BuyLaterBtn", buy, shop.BuyLater);
		var watch = shop.watchVideoPanel = Make ("WatchVideoPnl", inApp, false);
		Btn ("WatchBtn", watch, shop.watchVideo);
		Btn ("NoWatchBtn", watch, shop.NowatchVideo);
		Btn ("WatchCloseBtn", watch, shop.close);
	}

	static void BuildLoading ()
	{
		var load = Make ("Loading").AddComponent<loading> ();
		load.Tips = Named<Sprite> ("Tip1", "Tip2", "Tip3");
		load.tipsPnl = Make ("TipsPnl", load.gameObject, false);
		load.tipsPnl.AddComponent<Image> ();
	}

	static void BuildBigCats ()
	{
		var manager = Make ("QuestManager");
		var quests = manager.AddComponent<QuestManager> ();
		manager.AddComponent<AudioSource> ();
		quests.questAnim = manager.AddComponent<Animator> ();
		quests.CurrentScore = Txt ("CurrentScore");
		quests.QuestName = Txt ("QuestName");
		quests.QuestDiscription = Txt ("QuestDiscription");
		var healthBar = Make ("HealthBar").AddComponent<Image> ();
		var map = Make ("Map");
		quests.pasuseBtn = Btn ("PauseBtn", null, quests.Pause);
		var fireBolt = Btn ("FireBoltBtn");
		var callHelp = Btn ("CallHelpBtn");
		var eat = Make ("EatBtn", null, false);
		var pick = Make ("PickBtn", null, false);
		var drop = Make ("DropBtn", null, false);
		var eatBarPanel = Make ("EatBarPanel", null, false);
		var eatBar = Make ("EatBar", eatBarPanel).AddComponent<Image> ();
		eatBar.fillAmount = 0;
		quests.freeMode = Make ("FreeMode", null, false);
		quests.demoMode = Make ("DemoMode", null, false);
		var success = quests.SuccessPanel = Make ("SuccessPanel", null, false);
		quests.score = Txt ("Score", success);
		Btn ("NextBtn", success, quests.NextQuest);
		Btn ("SuccessHomeBtn", success, quests.GotoHome);
		var end = quests.QuestEndPanel = Make ("QuestEndPanel", null, false);
		quests.GameEndScore = Txt ("GameEndScore", end);
		Btn ("EndHomeBtn", end, quests.GotoHome);
		var failure = quests.FailurePanel = Make ("FailurePanel", null, false);
		quests.scoreOnFail = Txt ("ScoreOnFail", failure);
		Btn ("RetryBtn", failure, quests.RetryQuest);
		Btn ("FailHomeBtn", failure, quests.GotoHome);
		var pause = quests.pausePanel = Make ("PausePanel", null, false);
		Btn ("ResumeBtn", pause, quests.Resume);
		Btn ("PauseHomeBtn", pause, quests.GotoHome);
		quests.demoEndPanel = Make ("DemoEndPanel", null, false);
		Btn ("DemoHomeBtn", quests.demoEndPanel, quests.GotoHome);

		quests.startPos = Make ("StartPos").transform;
		quests.startPos.position = new Vector3 (100, 0, 100);
		var playerPos = Make ("PlayerPos");
		playerPos.tag = "PlayerPos";
		playerPos.transform.position = new Vector3 (300, 0, 300);
		var questObjects = new GameObject [15];
		for (int q = 0; q < 15; q++) {
			questObjects [q] = Make ($"Quest{q + 1}", null, false);
			Carcass ($"Prey{q + 1}", questObjects [q]);
		}
		var home = quests.Home = Make ("Home");
		home.tag = "home";
		home.AddComponent<Collider> ();
		Carcass ("Deer", null);
		var spawner = Make ("Spawner").AddComponent<spawnEnemy> ();
		spawner.enemy = new [] { Engine.Prefab (Make ("Hyena")) };
		spawner.spawnPoints = new [] { Make ("SpawnPoint1", spawner.gameObject).transform, Make ("SpawnPoint2", spawner.gameObject).transform };
		spawner.SpawnLimit = 3;

		var foodAtHome = Engine.Prefab (Make ("FoodAtHome"));
		int[] carryQuest = { 8, 10, 11 };
		for (int a = 0; a < 3; a++) {
			var hero = Make ($"Hero{a + 1}");
			hero.tag = "Player";
			var status = hero.AddComponent<StatusC> ();
			status.health = 100;
			status.maxHealth = 200;
			var game = hero.AddComponent<GamePlay> ();
			hero.AddComponent<HealthBar1> ()._healthSlider = healthBar;
			hero.AddComponent<Animator> ();
			hero.AddComponent<PlayerMecanimAnimationC> ();
			var attack = hero.AddComponent<AttackTriggerC> ();
			attack.specialAtk = fireBolt;
			attack.CallHelp = callHelp;
			var body = Make ("Body", hero);
			body.tag = "heroBody";
			body.AddComponent<Renderer> ();
			game.FoodInMouth = Make ("FoodInMouth", hero, false);
			game.FoodAtHome = foodAtHome;
			game.mapPnl = map;
			game.EatAnimation = new AnimationClip { name = "Eat" };
			game.eatBar = eatBar;
			game.eat = eat;
			game.pickBtn = pick;
			game.dropBtn = drop;
			game.eatbarPanel = eatBarPanel;
			int carry = carryQuest [a];
			quests.Player [a] = new QuestSetting {
				Hero = Engine.Prefab (hero),
				Quest = questObjects,
				PlayerTexture = Named<Texture> ($"Animal{a + 1}Skin1", $"Animal{a + 1}Skin2", $"Animal{a + 1}Skin3"),
				QuestObjective = Enumerable.Range (0, 15).Select (q => $"Quest {q + 1}: kill an enemy and " + (q == carry ? "take the food home" : "eat")).ToArray (),
				EnemyKillInLevel = Enumerable.Repeat (1, 15).ToArray (),
				EnemyEatInLevel = Enumerable.Range (0, 15).Select (q => q == carry ? 0 : 1).ToArray (),
				FoodDropInLevel = Enumerable.Range (0, 15).Select (q => q == carry ? 1 : 0).ToArray ()
			};
		}
	}

	static void Carcass (string name, GameObject parent)
	{
		var carcass = Make (name, parent);
		carcass.tag = "DeathBody";
		carcass.AddComponent<Collider> ();
	}
}
