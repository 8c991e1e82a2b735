/*
 * Drives the Battle scene through Play's scripted input (touch down, move and up at screen points,
 * clicks on named objects, waits) and checks both what the screen printed and the static
 * GlobalParam state. Most tests save NoTutorial so play opens at once. Then they either play cards
 * from the hand, or build the field directly with Open and Put and press NextButton to run one
 * turn. Play.Run reloads the scene and resets GlobalParam, so every test starts with Run or Open
 * before it writes to that state. Play.More then goes on in the same scene, and each call returns
 * only what was printed during it.
 */
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// A saved PlayerPrefs line, key then tab then value. AFreshSaveGivesOneTutorialBattle shows
	/// that the tutorial writes this same entry when it ends, so saving it up front skips the
	/// tutorial.
	/// </summary>
	const string NoTutorial = "trutreal\tEND";

	// Opens a battle with no tutorial in which the enemy summons nothing, and waits until play opens.
	static BattleController Open(int mission = 0, string saved = "PlayerLevel\t1")
	{
		// Runs only 0.1 s so that the enemy deck can be overwritten before the rest of the
		// start-up wait.
		Play.Run("Battle", "wait 0.1", mission, "en_US.UTF-8", NoTutorial, saved);
		// Must come after Run, because Run resets GlobalParam and would overwrite these entries.
		for (int i = 0; i < 10; i++) GlobalParam.EnemyUseDeckCards[i] = i;
		Play.More("wait 4");
		// Stops the test here if play has not opened after the 4 s wait, for example because a
		// tutorial page is showing.
		Assert.True(GlobalParam.PlayableFlg);
		return GameObject.FindWithTag("BattleController").GetComponent<BattleController>();
	}

	// Summons a card as EnemyController does, on either side.
	static ActiveCardController Put(int cardId, int pos, bool enemy, int life = 0)
	{
		// Clones the hand's card template, and then configures it by sending InstanceReady with
		// the card id.
		GameObject card = Object.Instantiate(GameObject.FindWithTag("BattleController").GetComponent<CardChoose>().cardTmplate) as GameObject;
		card.SendMessage("InstanceReady", cardId);
		var active = card.GetComponent<ActiveCardController>();
		active.nowPos = pos;
		active.enemyCardFlg = enemy;
		active.ActiveOnFlg = true;
		// A life of 0 keeps the card's own life. A positive value overrides it, for example Put(5,
		// 0, false, 1) gives card 5 one life point.
		if (life > 0) active.nowLife = life;
		(enemy ? GlobalParam.EnemyCardPos : GlobalParam.PlayerCardPos)[pos] = card;
		// The card is registered in the slot array of its side, which is where the turn logic and
		// the tests find it.
		return active;
	}

	/// <summary>
	/// Reads the life label rather than nowLife, so the test checks what the player sees.
	/// </summary>
	static string Life(ActiveCardController card) { return card.GetComponent<CardView>().lifeText.text; }

	[Fact]
	public void TheBattleOpensWithTheMissionsFigures()
	{
		// The saved lines come after the mission number and the language, in Run's parameter
		// order.
		string screen = Play.Run("Battle", "wait 4", 5, "en_US.UTF-8", "PlayerLevel\t3", NoTutorial);

		Assert.Contains("PlayerCost: \"3\"", screen);
		Assert.Contains("EnemyCost: \"3\"", screen);
		Assert.Contains("PlayerLifeText: \"8\"", screen);
		Assert.Contains("EnemyLifeText: \"5\"", screen);
		// An input step is echoed as a line starting with "> ", so [^>]* requires Battle, Start
		// and the hide to appear in this order within the single "wait 4".
		Assert.Matches("StartText: \"Battle\"[^>]*StartText: \"Start\"[^>]*hide StartText", screen);
		Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
	}

	[Fact]
	public void TouchingAHandCardOfTheSavedDeckGrowsItAndShowsItsDataUntilLetGo()
	{
		// PlayerDecks True selects the saved deck, whose first slot holds card 27; the figures
		// checked below are those of that card.
		Play.Run("Battle", "wait 4", 0, "en_US.UTF-8", NoTutorial, "PlayerDecks\tTrue", "PlayerDeck0\t27");
		GameObject first = GameObject.FindWithTag("ChooseCard");

		string screen = Play.More("down 104 120");
		// A touch held without release scales the card up to 1.5 and opens the info window.
		Assert.Equal(1.5f, first.transform.localScale.x);
		Assert.Contains("show CardWindow\nInfoName: \"Daemon\"\nInfoRow: \"Vanguard\"\nInfoATK: \"3\"\nInfoLIFE: \"5\"\nInfoACT: \"1\"\nInfoCost: \"2\"\nInfoSkillName: \"None\"", screen);

		screen = Play.More("up");
		Assert.Equal(1f, first.transform.localScale.x);
		Assert.Contains("hide CardWindow", screen);
		// Releasing without an upward drag summons nothing, so the first field slot stays empty.
		Assert.Null(GlobalParam.PlayerCardPos[0]);
	}

	[Fact]
	public void DraggingTheHandSidewaysScrollsItBetweenItsBounds()
	{
		Play.Run("Battle", "wait 4", 0, "en_US.UTF-8", NoTutorial);
		GameObject plate = GameObject.FindWithTag("BattleController").GetComponent<CardChoose>().BackPlate;

		// A drag from x 536 to x 104 moves the hand 432 px to the left, and the plate goes to x
		// -1.35.
		string screen = Play.More("down 536 120\nmove 104 120");
		Assert.Equal(-1.35f, plate.transform.position.x, 3);
		Assert.Contains("show LeftArrow", screen);
		Assert.Contains("show LightArrow", screen);

		// A far drag stops at x -2.25, the left bound, and the arrow for that end hides.
		screen = Play.More("move -2000 120");
		Assert.Equal(-2.25f, plate.transform.position.x, 3);
		Assert.Contains("hide LightArrow", screen);

		screen = Play.More("move 2000 120\nup");
		// A far drag the other way stops at x -0.45, the right bound.
		Assert.Equal(-0.45f, plate.transform.position.x, 3);
		// The y position ends at -0.75, so a sideways drag leaves it there.
		Assert.Equal(-0.75f, plate.transform.position.y, 3);
	}

	[Fact]
	public void DraggingAHandCardUpSummonsItWhenTheCostAllows()
	{
		Play.Run("Battle", "wait 4", 0, "en_US.UTF-8", NoTutorial);

		// A drag from y 120 up to y 400 summons the card. Card 13 costs 1, so a cost of 1 drops to
		// 0.
		string screen = Play.More("down 104 120\nmove 104 400\nup");
		GameObject summoned = GlobalParam.PlayerCardPos[0];
		Assert.Equal(13, summoned.GetComponent<CardView>().cardID);
		Assert.Contains("PlayerCost: \"0\"", screen);
		CardView[] hand = GameObject.FindWithTag("BattleController").GetComponent<CardChoose>().BackPlate.GetComponentsInChildren<CardView>();
		// The hand loses the summoned card: 10 cards become 9, and none of them has deckNum 0.
		Assert.Equal(9, hand.Length);
		Assert.DoesNotContain(hand, card => card.deckNum == 0);

		// The next card costs 1 too: with no cost left nothing is summoned.
		screen = Play.More("down 104 120\nmove 104 400\nup");
		Assert.Null(GlobalParam.PlayerCardPos[1]);
		Assert.Equal(0, GlobalParam.PlayerNowCost);
		// The cost did not change, so no PlayerCost label is printed.
		Assert.DoesNotContain("PlayerCost", screen);
	}

	[Fact]
	public void TouchingAnOpenFieldCardShowsItUntilItsWindowIsClosed()
	{
		Play.Run("Battle", "wait 4", 0, "en_US.UTF-8", NoTutorial);
		Play.More("down 104 120\nmove 104 400\nup\nwait 0.5");
		// The card that was just summoned is still closed, and touching it shows no info window.
		Assert.DoesNotContain("CardWindow", Play.More("down 128 504\nup"));

		Play.More("click NextButton\nwait 3");
		// After a turn the cards are open, and the window stays up after release, unlike the hand
		// card, until InfoCloseButton is clicked.
		string screen = Play.More("down 128 504\nup\nwait 1");
		Assert.Contains("show CardWindow\nInfoName: \"Fencer\"", screen);
		Assert.DoesNotContain("hide CardWindow", screen);
		Assert.Contains("hide CardWindow", Play.More("click InfoCloseButton"));
	}

	[Fact]
	public void ATurnOpensTheCardsWhichUseTheirSkillsAndAttack()
	{
		Play.Run("Battle", "wait 4", 0, "en_US.UTF-8", NoTutorial);
		// Mission 0 opens with an enemy card already in slot 0.
		var enemy = GlobalParam.EnemyCardPos[0].GetComponent<ActiveCardController>();
		Play.More("down 104 120\nmove 104 400\nup\nwait 0.5");
		var fencer = GlobalParam.PlayerCardPos[0].GetComponent<ActiveCardController>();

		// After the turn, both costs show 1: the player spent their 1 and got 1 back.
		string screen = Play.More("click NextButton\nwait 3");
		Assert.True(fencer.GetComponent<CardView>().OpenFlg);
		Assert.True(enemy.GetComponent<CardView>().OpenFlg);
		Assert.Contains("SkillName: \"Early blow\"", screen);
		Assert.Equal("2", Life(enemy));
		Assert.Equal("3", Life(fencer));
		Assert.Contains("PlayerCost: \"1\"", screen);
		Assert.Contains("EnemyCost: \"1\"", screen);
		Assert.Contains("TurnText(Clone): \"TURN 2\"", screen);
	}

	[Fact]
	public void TheEnemySummonsWhatItCanPayFor()
	{
		// Open is not used here, so the enemy plays its own deck for the 5 s.
		string screen = Play.Run("Battle", "wait 5", 5, "en_US.UTF-8", NoTutorial);

		int spent = 0;
		foreach (GameObject card in GlobalParam.EnemyCardPos)
			if (card != null) spent += CardData.CardDatas[card.GetComponent<CardView>().cardID, 6];
		Assert.Contains("show FieldCard(Clone)", screen);
		// Mission 5 starts the enemy at cost 3 (see TheBattleOpensWithTheMissionsFigures), so what
		// is left is 3 minus what was spent.
		Assert.Equal(3 - spent, GlobalParam.EnemyNowCost);
		var shown = System.Text.RegularExpressions.Regex.Matches(screen, "EnemyCost: \"(\\d+)\"");
		// The last EnemyCost printed must match the value that remains.
		Assert.Equal(GlobalParam.EnemyNowCost.ToString(), shown[shown.Count - 1].Groups[1].Value);
	}

	[Fact]
	public void OpeningSkillsHealAndHitTheSummonersAndRaiseATK()
	{
		// Mission 10 and four player cards placed before the first turn. Their opening skills
		// together show the player's life as 9, the enemy's as 2, and the first card's ATK as 2.
		Open(10);
		ActiveCardController hound = Put(0, 1, false);
		Put(56, 0, false);
		Put(61, 3, false);
		Put(25, 4, false);

		string screen = Play.More("click NextButton");
		Assert.Contains("PlayerLifeText: \"9\"", screen);
		Assert.Contains("EnemyLifeText: \"2\"", screen);
		Assert.Equal("2", hound.GetComponent<CardView>().atText.text);
	}

	[Fact]
	public void ADeadCardUsesItsDeathSkillAndLeavesItsSlotFree()
	{
		Open();
		Put(5, 0, false, 1);
		ActiveCardController hound = Put(0, 0, true);
		// The turn adds 1 to the cost (see CostGrowsEachTurnUpToItsMaximum), which makes 6, so the
		// 7 checked below includes the dead card's skill.
		GlobalParam.PlayerNowCost = 5;

		string screen = Play.More("click NextButton");
		// The player card with 1 life dies facing the enemy card, and its slot is cleared.
		Assert.Null(GlobalParam.PlayerCardPos[0]);
		Assert.Contains("show DeadEffect(Clone)", screen);
		Assert.Contains("PlayerCost: \"7\"", screen);
		Assert.Equal("3", Life(hound));

		// Because the slot is free, the next card summoned from the hand lands in slot 0.
		Play.More("wait 3\ndown 104 120\nmove 104 400\nup");
		Assert.Equal(13, GlobalParam.PlayerCardPos[0].GetComponent<CardView>().cardID);
	}

	[Fact]
	public void CardsAttackTheFrontOfTheirLineThenTheBackThenTheSummoner()
	{
		Open(10);
		// Three copies of card 0 fill player slots 0 to 2. Against them stand one enemy card in
		// slot 0 and two in slots 3 and 4, with enemy slots 1 and 2 left empty.
		ActiveCardController p0 = Put(0, 0, false), p1 = Put(0, 1, false), p2 = Put(0, 2, false);
		ActiveCardController front0 = Put(16, 0, true), back0 = Put(4, 3, true), back1 = Put(4, 4, true);

		Play.More("click NextButton");
		// Each player card's attack lands somewhere different: the front enemy card, the two back
		// enemy cards, and the enemy summoner's life of 6.
		Assert.Equal(4, front0.nowLife);
		Assert.Equal(3, back0.nowLife);
		Assert.Equal(2, back1.nowLife);
		Assert.Equal(6, GlobalParam.EnemyNowLife);
		Assert.Equal(2, p0.nowLife);
		Assert.Equal(3, p1.nowLife);
		Assert.Equal(4, p2.nowLife);
	}

	/// <summary>
	/// Scans every label under the card for exact text, which catches the damage pop-ups such as
	/// "Clitical" and "Block".
	/// </summary>
	static bool Shows(ActiveCardController card, string text)
	{
		foreach (UILabel label in card.GetComponentsInChildren<UILabel>())
			if (label.text == text) return true;
		return false;
	}

	[Fact]
	public void CriticalDoublesAndBlockHalvesTheDamageByTheirChance()
	{
		Open(10);
		ActiveCardController attacker = Put(31, 0, false), defender = Put(43, 0, true);
		bool critical = false, plain = false, blocked = false, full = false;
		for (int i = 0; i < 40; i++)
		{
			// Before each round, nowAttackTime is set to 1 for the attacker and 99 for the
			// defender, and the defender's life goes back to 10. The damage of a round is
			// therefore 10 minus the life left.
			attacker.nowAttackTime = 1;
			defender.nowAttackTime = 99;
			defender.nowLife = 10;
			Play.More("click NextButton");
			bool c = Shows(attacker, "Clitical"), b = Shows(defender, "Block");
			// Base damage is 2, and a critical doubles it to 4. A block halves it by integer
			// division: 4 becomes 2, and 2 becomes 1.
			Assert.Equal((c ? 4 : 2) / (b ? 2 : 1), 10 - defender.nowLife);
			critical |= c;
			plain |= !c;
			blocked |= b;
			full |= !b;
			// Lets the round's effects finish before the values are reset for the next one.
			Play.More("wait 2.5");
		}
		// The outcomes come by chance, so over 40 rounds each of the four must have happened at
		// least once.
		Assert.True(critical && plain && blocked && full);
	}

	[Fact]
	public void CostGrowsEachTurnUpToItsMaximum()
	{
		Open();
		GlobalParam.PlayerNowCost = 20;
		GlobalParam.EnemyNowCost = 19;

		string screen = Play.More("click NextButton");
		// A cost of 20 stays at 20, while 19 grows to 20, so 20 is the cap on both sides.
		Assert.Contains("PlayerCost: \"20\"", screen);
		Assert.Contains("EnemyCost: \"20\"", screen);
		Assert.Equal(20, GlobalParam.PlayerNowCost);
	}

	[Fact]
	public void WinningTheLastMissionShowsTheResultAndLoadsTheEnding()
	{
		// The second argument replaces Open's default save, so no PlayerLevel is saved and
		// PlayerExp is 8990.
		Open(42, "PlayerExp\t8990");
		GlobalParam.EnemyNowLife = 3;
		Put(27, 0, false);

		string screen = Play.More("click NextButton\nwait 12");
		// As with StartText, Finish and the result must both be printed within the same input
		// step.
		Assert.Matches("FinishText\\(Clone\\): \"Finish\"[^>]*ResultText: \"You win\"", screen);
		foreach (string shown in new[] { "TurnCount: \"1\"", "LifeLost: \"0\"", "Score: \"4900\"", "show NewRecord", "show Star2", "GoldText: \" X 5 GET!\"", "show LevelUp", "ExpText: \"4890 / 10000\"" })
			Assert.Contains(shown, screen);

		// Winning mission 42 sends the Home button to the ENDING scene instead of Home.
		Assert.Contains("scene ENDING", Play.More("click HomeButton"));
		foreach (var saved in new[] { "Gold\t5", "PlayerLevel\t2", "PlayerExp\t4890", "MissionScore42\t4900", "MissonCler42\t3", "GameClear\ttrue" })
			Assert.Equal(saved.Split('\t')[1], Play.Saved(saved.Split('\t')[0]));
	}

	[Fact]
	public void LosingShowsTheResultAndItsButtonsOpenMoreGamesAndHome()
	{
		Open();
		GlobalParam.PlayerNowLife = 3;
		Put(27, 0, true);

		string screen = Play.More("click NextButton\nwait 12");
		Assert.Matches("FinishText\\(Clone\\): \"Finish\"[^>]*ResultText: \"You lose\"", screen);
		// Losing from full life shows a life lost of 6, a score of 115 and 1 gold, and shows no
		// stars.
		foreach (string shown in new[] { "LifeLost: \"6\"", "Score: \"115\"", "GoldText: \" X 1 GET!\"" })
			Assert.Contains(shown, screen);
		Assert.DoesNotContain("show Star", screen);

		Assert.Contains("open URL ", Play.More("click MoreGamesButton"));
		Assert.Contains("scene Home", Play.More("click HomeButton"));
		Assert.Equal("1", Play.Saved("Gold"));
		// A loss saves no clear entry for the mission.
		Assert.Null(Play.Saved("MissonCler0"));

		// Open starts a new battle, with its own reset. At level 20 the experience label shows
		// MAX.
		Open(0, "PlayerLevel\t20");
		GlobalParam.PlayerNowLife = 3;
		Put(27, 0, true);
		Assert.Contains("ExpText: \"MAX\"", Play.More("click NextButton\nwait 12"));
		Assert.Contains("scene Home", Play.More("click HomeButton"));
	}

	/// <summary>
	/// Clicks the next page n times and then the start button; for example, Pages(2) gives two
	/// PageNextButton clicks followed by PageStartButton.
	/// </summary>
	static string Pages(int n) { return string.Concat(System.Linq.Enumerable.Repeat("click PageNextButton\n", n)) + "click PageStartButton"; }

	[Fact]
	public void AFreshSaveGivesOneTutorialBattle()
	{
		// With no saved lines there is no trutreal entry, so the tutorial opens and play stays
		// blocked.
		string screen = Play.Run("Battle", "wait 4", 0, "en_US.UTF-8");
		Assert.Contains("TutorialPage: [TE0]", screen);
		Assert.DoesNotContain("NextButton", screen);
		Assert.DoesNotContain("OptionIcon", screen);
		Assert.False(GlobalParam.PlayableFlg);
		Assert.Contains("TutorialPage: [TE1]\nshow PageBackButton", Play.More("click PageNextButton"));
		Assert.Contains("TutorialPage: [TE0]\nhide PageBackButton", Play.More("click PageBackButton"));
		// From TE0, two next pages lead to TE2, and the start button closes the tutorial.
		Assert.Contains("hide TutorialPage", Play.More(Pages(2)));
		Assert.True(GlobalParam.PlayableFlg);

		// A small drag on a hand card brings up the tutorial's hand pointer.
		Assert.Contains("show TutorialHand(Clone)", Play.More("down 104 120\nmove 110 120"));
		screen = Play.More("move 104 400\nup");
		foreach (string shown in new[] { "show NextButton", "show NextButtonHand", "TutorialPage: [TE3]" })
			Assert.Contains(shown, screen);
		Play.More(Pages(1));
		screen = Play.More("click NextButton\nwait 3");
		Assert.Contains("hide NextButtonHand", screen);
		Assert.Contains("TutorialPage: [TE5]", screen);
		// After the turn, the next tutorial page blocks play again.
		Assert.False(GlobalParam.PlayableFlg);
		Play.More(Pages(1));

		GlobalParam.EnemyNowLife = 0;
		// Setting the enemy's life to 0 ends the battle, and the tutorial's final page appears.
		Assert.Contains("TutorialPage: [TE7]", Play.More("wait 10"));
		// While that page is open, the Home button does not leave the scene.
		Assert.DoesNotContain("scene", Play.More("click HomeButton"));
		Play.More(Pages(1));
		Assert.Equal("END", Play.Saved("trutreal"));
		Assert.Contains("scene Home", Play.More("click HomeButton"));

		// Rerunning with the prefs that the tutorial saved shows no tutorial, and shows the option
		// icon.
		screen = Play.Run("Battle", "wait 4", 0, "en_US.UTF-8", System.IO.File.ReadAllLines(Play.Prefs));
		Assert.DoesNotContain("TutorialPage", screen);
		Assert.Contains("OptionIcon: [option]", screen);
		Assert.True(GlobalParam.PlayableFlg);
	}

	[Fact]
	public void TheOptionMenuHoldsPlayShowsEveryHelpPageAndEndsTheBattle()
	{
		Play.Run("Battle", "wait 4", 0, "en_US.UTF-8", NoTutorial);
		Assert.Contains("show OptionWindow", Play.More("click OptionIcon"));
		// The open option window holds play.
		Assert.False(GlobalParam.PlayableFlg);

		// Help shows pages TE0 through TE8, and the start button appears only on the last page.
		string screen = Play.More("click HelpButton\n" + Pages(8));
		Assert.Contains("TutorialPage: [TE0]", screen);
		Assert.Contains("TutorialPage: [TE8]\nshow PageStartButton", screen);
		Assert.Contains("hide TutorialPage", screen);
		// With the option window open, NextButton does not end the turn.
		Assert.DoesNotContain("hide NextButton", Play.More("click NextButton"));

		// A second click on the icon closes the window within 0.6 s and frees play.
		Assert.Contains("hide OptionWindow", Play.More("click OptionIcon\nwait 0.6"));
		Assert.True(GlobalParam.PlayableFlg);
		Assert.Contains("scene Home", Play.More("click OptionIcon\nclick EndButton"));
	}

	[Fact]
	public void TheSoundButtonSwitchesAndSavesTheSoundOfTheGame()
	{
		Play.Run("Battle", "wait 4", 5, "en_US.UTF-8", NoTutorial, "Sound\tOn");
		// The switch prints its label and also saves Off to the prefs.
		Assert.Contains("SoundLabel: \"Sound: OFF\"", Play.More("click OptionIcon\nclick SoundButton\nclick OptionIcon\nwait 0.6"));
		Assert.Equal("Off", Play.Saved("Sound"));
		Play.More("down 104 120\nmove 104 400\nup");
		Assert.DoesNotContain("sound summon", Play.Sounds.ToString());
		// Sound effects go to standard error, which Play collects in Sounds. With sound off, no
		// summon sound is printed and the last entry stops the bgm.
		Assert.EndsWith("sound stop bgm\n", Play.Sounds.ToString());

		Assert.Contains("SoundLabel: \"Sound: ON\"", Play.More("click OptionIcon\nclick SoundButton\nclick OptionIcon\nwait 0.6"));
		Assert.Equal("On", Play.Saved("Sound"));
		Play.More("down 104 120\nmove 104 400\nup");
		// Turning sound on restarts the bgm, and summons play their sound again.
		Assert.EndsWith("sound bgm\nsound summon\n", Play.Sounds.ToString());
		// The first summon took slot 0, so this one lands in slot 1.
		Assert.NotNull(GlobalParam.PlayerCardPos[1]);
	}

	[Fact]
	public void FixedLabelsShowTheTextOfTheSystemLanguage()
	{
		// The LANG variable that Run sets decides the language of the fixed labels and the card
		// names.
		string screen = Play.Run("Battle", "wait 4", 0, "en_US.UTF-8", NoTutorial);
		Assert.Contains("NextLabel: \"Next\"", screen);
		Assert.Contains("Name: \"Fencer\"", screen);
		Assert.DoesNotContain("ターン終了", screen);

		screen = Play.Run("Battle", "wait 4", 0, "ja_JP.UTF-8", NoTutorial);
		Assert.Contains("NextLabel: \"ターン終了\"", screen);
		Assert.Contains("Name: \"フェンサー\"", screen);
		Assert.DoesNotContain("\"Next\"", screen);
	}
}
