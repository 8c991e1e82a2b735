// The Battle scene: every object, prefab, tag and field that the battle's scripts read, wired as the scene
// would. World units: the camera shows x -0.67..0.67 and y -1..1 (640 x 960 screen pixels).
using UnityEngine;

/// <summary>
/// Holds only static builders: Build creates every object once, and each helper returns one
/// configured object or prefab.
/// </summary>
static class BattleScene
{
	// Sound effects 0-16 are the attack and skill effects' sounds.
	static readonly string[] Sounds = {
		"se0", "se1", "se2", "se3", "se4", "se5", "se6", "se7", "se8", "se9", "se10", "se11", "se12", "se13", "se14", "se15", "se16",
		"summon", "open", "finish", "win", "lose", "result", "exp", "levelup", "gold", "star" };

	public static void Build()
	{
		// The camera is handed to CardChoose as cam further down.
		var cam = Make.Object("Camera", null).AddComponent<Camera>();
		SoundController sound = Make.Sound(Sounds);
		GameObject ui = Make.Object("UIPanel", null);

		// The tag is required: ActiveCardController.ShowDamageText finds the battle UI through
		// FindWithTag("BattleController"). BattleUIController, BattleController, CardChoose and
		// CardGenerate share this one object so that their GetComponent calls find each other.
		GameObject master = Make.Object("BattleController", null);
		master.tag = "BattleController";
		var battleUI = master.AddComponent<BattleUIController>();
		var battle = master.AddComponent<BattleController>();
		var choose = master.AddComponent<CardChoose>();
		var generate = master.AddComponent<CardGenerate>();

		// The two summoners: life bar, life and cost, and the slots of each side.
		battleUI.EnemyPanel = Make.Object("EnemyPanel", ui, 0, 0.85f);
		battleUI.PlayerPanel = Make.Object("PlayerPanel", ui, 0, -0.42f);
		battleUI.enemyMasterInfo = battleUI.EnemyPanel.AddComponent<MasterInfo>();
		battleUI.playerMasterInfo = battleUI.PlayerPanel.AddComponent<MasterInfo>();
		battleUI.EnemyLife = Make.Object("EnemyLife", battleUI.EnemyPanel).AddComponent<UISlider>();
		battleUI.PlayerLife = Make.Object("PlayerLife", battleUI.PlayerPanel).AddComponent<UISlider>();
		// On each panel the life text sits at x 0.2 and the cost text at x -0.45.
		battleUI.EnemyLifeText = Make.Label("EnemyLifeText", battleUI.EnemyPanel, 0.2f, 0);
		battleUI.playerLifeText = Make.Label("PlayerLifeText", battleUI.PlayerPanel, 0.2f, 0);
		battleUI.EnemyCostText = Make.Label("EnemyCost", battleUI.EnemyPanel, -0.45f, 0);
		battleUI.PlayerCostText = Make.Label("PlayerCost", battleUI.PlayerPanel, -0.45f, 0);
		battleUI.EnemyCostText.gameObject.AddComponent<Animation>();
		battleUI.PlayerCostText.gameObject.AddComponent<Animation>();
		// Enemy rows sit at y 0.35 (front) and 0.6 (back), player rows at 0.05 and -0.2, so the
		// two front rows face each other across the middle.
		GameObject[] enemySlots = Slots("EnemySlot", ui, 0.35f, 0.6f);
		GameObject[] playerSlots = Slots("PlayerSlot", ui, 0.05f, -0.2f);
		// Seven targets: slots 0-5, then the summoner panel at 6, the position
		// BattleController.Attack passes to ShowEffect when it hits a summoner.
		battleUI.EnemyTarget = new GameObject[7];
		battleUI.PlayerTarget = new GameObject[7];
		enemySlots.CopyTo(battleUI.EnemyTarget, 0);
		playerSlots.CopyTo(battleUI.PlayerTarget, 0);
		battleUI.EnemyTarget[6] = battleUI.EnemyPanel;
		battleUI.PlayerTarget[6] = battleUI.PlayerPanel;
		GameObject cardPanel = Make.Object("CardPanel", ui);

		// What the battle shows for a moment: effects, damage and heal figures, skill names.
		battleUI.attackEffect = new GameObject[17];
		for (int i = 0; i < battleUI.attackEffect.Length; i++)
			battleUI.attackEffect[i] = Effect("Effect" + i);
		battleUI.DeadEffectObj = Effect("DeadEffect");
		battleUI.SkillTextLabel = Popup("SkillPopup");
		battleUI.LifeTextLabel = Popup("LifePopup");
		battleUI.LifeTextLabel.AddComponent<Animation>();
		battleUI.PlayerLifeTextLabel = Popup("MasterLifePopup");
		battleUI.HealColor = new[] { new Color(0, 1, 0), new Color(0.5f, 1, 0.5f) };
		battleUI.UpColor = new[] { new Color(1, 0.5f, 0), new Color(1, 0.8f, 0) };
		battleUI.DownColor = new[] { new Color(0, 0.5f, 1), new Color(0.5f, 0.8f, 1) };
		battleUI.skillColor = new[] { new Color(1, 1, 0), new Color(0, 0.6f, 1), new Color(1, 0, 0), new Color(0.6f, 0, 1) };
		battleUI.SkillText = Make.Object("SkillText", ui, 0, 0, false);
		var skillText = battleUI.SkillText.AddComponent<ShowSkillText>();
		battleUI.SkillText.AddComponent<TweenScale>().enabled = false;
		skillText.text = Make.Label("SkillName", battleUI.SkillText, 0, 0);
		skillText.arrow = Make.Sprite("SkillArrow", battleUI.SkillText, 0, -0.08f, "arrow").gameObject;
		// Ypos lists the four row heights (enemy front, enemy back, player front, player back),
		// and arrowXpos lists the three column x values twice; these are the same numbers Slots
		// uses.
		skillText.Ypos = new[] { 0.35f, 0.6f, 0.05f, -0.2f };
		skillText.arrowXpos = new[] { -0.4f, 0, 0.4f, -0.4f, 0, 0.4f };

		// The hand: a plate that scrolls sideways between its bounds, and the card information window.
		choose.cam = cam;
		// The plate starts at x -0.45, equal to MaxLightPos, and MaxLeftPos -2.25 lets it slide
		// 1.8 to the left, six spacings of cardMargin 0.3.
		choose.BackPlate = Make.Object("BackPlate", ui, -0.45f, -0.75f);
		choose.MaxLightPos = -0.45f;
		choose.MaxLeftPos = -2.25f;
		// Both scroll arrows start hidden, near the screen's side edges at x ±0.62.
		choose.LeftArrow = Make.Sprite("LeftArrow", ui, -0.62f, -0.75f, "arrowL").gameObject;
		choose.LightArrow = Make.Sprite("LightArrow", ui, 0.62f, -0.75f, "arrowR").gameObject;
		choose.LeftArrow.SetActive(false);
		choose.LightArrow.SetActive(false);
		choose.CardPanel = cardPanel;
		// The player's cardPos is the same six slots, in the same order, as PlayerTarget.
		choose.cardPos = playerSlots;
		// One field-card prefab serves both sides: EnemyController gets the same template below.
		choose.cardTmplate = FieldCard();
		choose.soundController = sound;
		// Sound indices point into Sounds: 17 is "summon", and the later 18 to 26 run from "open"
		// to "star".
		choose.samonAudio = 17;
		choose.CaedWindow = InfoWindow(ui, choose);
		choose.hand = Engine.Prefab("TutorialHand");
		choose.hand.AddComponent<UISprite>().spriteName = "hand";
		generate.chooseCardObj = HandCard();
		generate.cardMargin = 0.3f;

		// The turn: its banner, the Next button and the hand that points at it in the tutorial.
		battle.UIPanel = ui;
		// TrunStart copies this prefab each turn and parents the copy under this UI panel.
		battle.trunTextObj = Engine.Prefab("TurnText");
		battle.trunTextObj.AddComponent<UILabel>();
		battle.trunTextObj.AddComponent<Animation>();
		battle.trunTextObj.AddComponent<TrunText>();
		// The Next button calls BattleController.TrunEnd and starts hidden; ShowNextButton turns
		// it on each turn.
		battle.nextButton = Make.Button("NextButton", ui, 0.5f, -0.42f, battle, "TrunEnd");
		Make.Label("NextLabel", battle.nextButton, 0, 0, "ターン終了", "Next");
		battle.nextButton.SetActive(false);
		// TrunEnd hides this hand whenever a turn ends.
		choose.tutorealNextButtonHand = Make.Sprite("NextButtonHand", ui, 0.5f, -0.3f, "hand").gameObject;
		choose.tutorealNextButtonHand.SetActive(false);

		var enemy = Make.Object("EnemyController", null).AddComponent<EnemyController>();
		// The enemy shares the field-card template and the card panel, but owns the enemy slots.
		enemy.cardTmplate = choose.cardTmplate;
		enemy.cardPos = enemySlots;
		enemy.CardPanel = cardPanel;
		enemy.soundController = sound;
		enemy.cardOpenAudio = 18;
		battle.enemyController = enemy;

		// The banner ("Battle", "Start", later "Finish") and the result board.
		var state = Make.Object("StateController", null).AddComponent<StateController>();
		state.UIPanel = ui;
		state.soundController = sound;
		state.finishAudio = 19;
		state.StartTextObj = Banner(Make.Object("StartText", ui, 0, 0.15f, false));
		state.gameTextObj = Banner(Engine.Prefab("FinishText"));
		state.resultBoard = ResultBoard(ui, sound);

		// The tutorial panel has to be built before Option, which takes its gameObject.
		battle.tyutorealPanel = TutorialPanel(ui, battle);
		Option(ui, battle.tyutorealPanel.gameObject, sound);
	}

	// Slots 0-2 are the front row, 3-5 the back row; slot c and c+3 form line c.
	static GameObject[] Slots(string name, GameObject ui, float frontY, float backY)
	{
		var slots = new GameObject[6];
		for (int i = 0; i < 6; i++)
			slots[i] = Make.Object(name + i, ui, -0.4f + 0.4f * (i % 3), i < 3 ? frontY : backY);
		return slots;
	}

	// Prefabs that show for a moment and then destroy themselves.
	static GameObject Popup(string name)
	{
		GameObject popup = Engine.Prefab(name);
		popup.AddComponent<UILabel>();
		popup.AddComponent<TextDell>();
		return popup;
	}

	static GameObject Effect(string name)
	{
		GameObject effect = Engine.Prefab(name);
		// The sprite name is the prefab name in lower case, e.g. Effect3 becomes effect3.
		effect.AddComponent<UISprite>().spriteName = name.ToLower();
		effect.AddComponent<TextDell>();
		return effect;
	}

	/// <summary>
	/// Shared by hand and field cards; the labels hang under face, which is the card itself for a
	/// hand card.
	/// </summary>
	static CardView CardFace(GameObject card, GameObject face)
	{
		var view = card.AddComponent<CardView>();
		view.nameText = Make.Label("Name", face, 0, 0.12f);
		view.atText = Make.Label("ATK", face, -0.1f, -0.12f);
		view.lifeText = Make.Label("LIFE", face, 0.1f, -0.12f);
		view.timeText = Make.Label("ACT", face, 0.1f, 0.12f);
		view.costText = Make.Label("Cost", face, -0.1f, 0.12f);
		view.cardSprite = Make.Sprite("Art", face, 0, 0, "");
		return view;
	}

	/// <summary>
	/// Tagged "ChooseCard"; unlike a field card it has no back, so CardView.ShowFace toggles
	/// nothing for it.
	/// </summary>
	static GameObject HandCard()
	{
		GameObject card = Engine.Prefab("HandCard");
		card.tag = "ChooseCard";
		CardFace(card, card);
		Make.Collider(card, 0.28f, 0.4f);
		return card;
	}

	// A field card shows its back until it opens.
	static GameObject FieldCard()
	{
		// Tagged "ActiveCard" and given the ActiveCardController that BattleController reads for
		// each occupied slot.
		GameObject card = Engine.Prefab("FieldCard");
		card.tag = "ActiveCard";
		card.AddComponent<ActiveCardController>();
		CardView view = CardFace(card, Make.Object("Face", card));
		// face is the Face child, found as the name label's parent; face and back are the two
		// objects ShowFace toggles.
		view.face = view.nameText.transform.parent.gameObject;
		view.back = Make.Sprite("Back", card, 0, 0, "back").gameObject;
		card.AddComponent<Animation>();
		Make.Collider(card, 0.3f, 0.22f);
		return card;
	}

	static GameObject InfoWindow(GameObject ui, CardChoose choose)
	{
		GameObject window = Make.Object("CardWindow", ui, 0, 0.3f, false);
		var info = window.AddComponent<CardInfomation>();
		info.nameText = Make.Label("InfoName", window, 0, 0.2f);
		info.typeText = Make.Label("InfoRow", window, -0.3f, 0.2f);
		info.atText = Make.Label("InfoATK", window, -0.3f, 0.1f);
		info.lifeText = Make.Label("InfoLIFE", window, -0.1f, 0.1f);
		info.speedText = Make.Label("InfoACT", window, 0.1f, 0.1f);
		info.costText = Make.Label("InfoCost", window, 0.3f, 0.1f);
		info.skillName = Make.Label("InfoSkillName", window, 0, 0);
		info.skillText = Make.Label("InfoSkillText", window, 0, -0.1f);
		Make.Button("InfoCloseButton", window, 0.35f, -0.2f, choose, "ActiveCardRerese");
		return window;
	}

	static GameObject Banner(GameObject banner)
	{
		banner.AddComponent<UILabel>();
		banner.AddComponent<TweenScale>().enabled = false;
		banner.AddComponent<GameStartText>();
		return banner;
	}

	static GameObject ResultBoard(GameObject ui, SoundController sound)
	{
		GameObject board = Make.Object("ResultBoard", ui, 0, 0, false);
		var result = board.AddComponent<Result>();
		result.soundController = sound;
		result.resultText = Make.Label("ResultText", board, 0, 0.6f);
		result.resultText.gameObject.AddComponent<TweenScale>().enabled = false;
		result.loseColor = new Color(0.4f, 0.4f, 1);
		result.timeText = Make.Label("TurnCount", board, 0.2f, 0.4f);
		result.lifeText = Make.Label("LifeLost", board, 0.2f, 0.3f);
		result.scoreText = Make.Label("Score", board, 0.2f, 0.2f);
		// The NEW label sits to the right of the score and starts hidden.
		result.newLabel = Make.Label("NewRecord", board, 0.45f, 0.2f, "NEW").gameObject;
		result.newLabel.SetActive(false);
		result.rankScore = new[] { 2000, 3000, 4000 };
		result.stars = new GameObject[3];
		// The stars sit at x -0.2, 0 and 0.2 and start hidden.
		for (int i = 0; i < 3; i++)
		{
			result.stars[i] = Make.Sprite("Star" + i, board, -0.2f + 0.2f * i, 0.5f, "star").gameObject;
			result.stars[i].SetActive(false);
		}
		result.goldGetPlate = Make.Object("GoldGetPlate", board, 0, 0.05f, false);
		result.goldGetPlate.AddComponent<GoldGetPlate>();
		result.goldGetPlate.AddComponent<Animation>();
		Make.Label("GoldText", result.goldGetPlate, 0, 0);
		result.expBar = Make.Object("ExpBar", board, 0, -0.1f).AddComponent<UISlider>();
		result.expText = Make.Label("ExpText", board, 0, -0.2f);
		result.levelUpObj = Make.Label("LevelUp", board, 0, -0.3f, "LEVEL UP!").gameObject;
		result.levelUpObj.SetActive(false);
		// The More games button goes under subButton, while the Home button sits directly on the
		// board.
		result.subButton = Make.Object("ResultButtons", board, 0, -0.5f, false);
		Make.Label("HomeLabel", Make.Button("HomeButton", board, -0.2f, -0.5f, result, "HomeButton"), 0, 0, "ホーム", "Home");
		Make.Label("MoreGamesLabel", Make.Button("MoreGamesButton", result.subButton, 0.2f, 0, result, "MoreGame"), 0, 0, "他のゲーム", "More games");
		result.DetelWindow = Make.Object("DetelWindow", board, 0, 0, false);
		Make.Label("DetelText", result.DetelWindow, 0, 0, "新しいステージが開放されました", "New stages are open");
		Make.Button("DetelCloseButton", result.DetelWindow, 0, -0.2f, result, "CloseDetelWindow");
		// Each audio index names a Sounds entry: 24 "levelup", 23 "exp", 20 "win", 21 "lose", 22
		// "result", 25 "gold", 26 "star".
		result.levelUpAudio = 24;
		result.addEXPAudio = 23;
		result.winAudio = 20;
		result.loseAudio = 21;
		result.showResultIncedentAudio = 22;
		result.goldGetAudio = 25;
		result.showStarAudio = 26;
		return board;
	}

	// Round r of the tutorial runs from page trutorealSize[r-1] to trutorealSize[r]-1; help shows every page.
	static TurtorealController TutorialPanel(GameObject ui, BattleController battle)
	{
		GameObject panel = Make.Object("TyutorealPanel", ui);
		var tutorial = panel.AddComponent<TurtorealController>();
		tutorial.battleController = battle;
		// Round 0 covers pages 0-2, round 1 pages 3-4, round 2 pages 5-6 and round 3 pages 7-8;
		// BattleController.ShowTyutoreal opens each round at its first page.
		tutorial.trutorealSize = new[] { 3, 5, 7, 9, 9 };
		tutorial.texture = Make.Sprite("TutorialPage", panel, 0, 0.1f, "").gameObject;
		tutorial.texture.AddComponent<Animation>();
		tutorial.texture.SetActive(false);
		tutorial.buttonObj = Make.Object("TutorialButtons", panel, 0, -0.6f, false);
		tutorial.nextButton = Make.Button("PageNextButton", tutorial.buttonObj, 0.3f, 0, tutorial, "NextPage");
		tutorial.backButton = Make.Button("PageBackButton", tutorial.buttonObj, -0.3f, 0, tutorial, "BackPage");
		tutorial.GameStartButton = Make.Button("PageStartButton", tutorial.buttonObj, 0.3f, 0, tutorial, "GameStart");
		Make.Label("PageNextLabel", tutorial.nextButton, 0, 0, "次へ", "Next");
		Make.Label("PageBackLabel", tutorial.backButton, 0, 0, "戻る", "Back");
		Make.Label("PageStartLabel", tutorial.GameStartButton, 0, 0, "スタート", "Start");
		return tutorial;
	}

	static void Option(GameObject ui, GameObject tutorialPanel, SoundController sound)
	{
		// The option button sits in the top-right corner, at x 0.55 and y 0.95.
		GameObject go = Make.Object("OptionButton", ui, 0.55f, 0.95f);
		var option = go.AddComponent<OptionButton>();
		go.AddComponent<TweenPosition>().duration = 0.5f;
		go.GetComponent<TweenPosition>().enabled = false;
		option.tyutorealPanel = tutorialPanel;
		option.soundController = sound;
		option.icon = Make.Button("OptionIcon", go, 0, 0, option, "OpenCloseWindow");
		option.icon.AddComponent<UISprite>().spriteName = "option";
		option.mainWindow = Make.Object("OptionWindow", go, -0.3f, -0.2f, false);
		// The help, sound and end buttons stack down the option window in steps of 0.1.
		option.helpButton = Make.Button("HelpButton", option.mainWindow, 0, 0, option, "HelpButton");
		option.soundButton = Make.Button("SoundButton", option.mainWindow, 0, -0.1f, option, "SoundButton");
		option.endButton = Make.Button("EndButton", option.mainWindow, 0, -0.2f, option, "GameEnd");
		Make.Label("HelpLabel", option.helpButton, 0, 0, "ヘルプ", "Help");
		Make.Label("SoundLabel", option.soundButton, 0, 0);
		Make.Label("EndLabel", option.endButton, 0, 0, "終了", "End");
	}
}
