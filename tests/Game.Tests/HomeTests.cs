// The Home scene: the deck window, changing a deck card, closing the window, the social post, the gacha card.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HomeTests
{
	// The deck's cards with card 75 (rarity 3) besides.
	static readonly string[] Have = { "HaveCard0\t2", "HaveCard4\t1", "HaveCard10\t1", "HaveCard11\t1", "HaveCard13\t1",
		"HaveCard14\t2", "HaveCard15\t1", "HaveCard16\t1", "HaveCard75\t1" };

	[Fact]
	public void DeckWindowListsTheTenDeckCards()
	{
		// With no save, the deck window lists the default deck in Japanese, the language Run uses
		// by default.
		string screen = Play.Run("Home", "wait 0.1\n");
		Assert.Contains("Card: [card13]\nName: \"" + CardData.CardNameJp[13] + "\"\nATK: \"1\"\nLIFE: \"4\"\nACT: \"1\"\nCost: \"1\"\n"
			+ "Number: \"1\"\nRow: \"前衛\"\nSkillName: \"" + CardData.SkillNameJp[CardData.CardDatas[13, 5]] + "\"\nSkill: \"" + CardData.SkillTextJp[CardData.CardDatas[13, 5]].Replace("\n", "\\n")
			+ "\"\nRarity: \"NORMAL\"\n", screen);
		// Number is the slot, starting at 1: card 13 is in slot 1 and card 14 in slot 10.
		Assert.Contains("Card: [card14]\nName: \"" + CardData.CardNameJp[14] + "\"\nATK: \"2\"\nLIFE: \"3\"\nACT: \"2\"\nCost: \"1\"\nNumber: \"10\"\nRow: \"後衛\"", screen);
		// Exactly ten Number labels are printed, one for each deck slot.
		Assert.Equal(10, Regex.Matches(screen, "Number: ").Count);
	}

	[Fact]
	public void ChosenCardTakesTheSlotAndComesBackAfterARestart()
	{
		// Plate 4 is card 13, whose one copy is in the deck; plate 8 is card 75.
		string screen = Play.Run("Home", "wait 0.1\nclick ChangeButton 1\nclick CardPlate(Clone) 4\n", saved: Have);
		Assert.Contains("show OrganaizationWindow", screen);
		// Nothing is printed after picking plate 4, so the deck is left unchanged.
		Assert.EndsWith("> click CardPlate(Clone) 4\n", screen);
		screen = Play.More("click CardPlate(Clone) 8\n");
		// ChangeButton 1 chose the second slot, so card 75 shows as Number 2 and is saved under
		// PlayerDeck1, whose index starts at 0.
		Assert.Matches("show DeckWindow\n(.*\n)*Card: \\[card75\\]\n(.*\n){5}Number: \"2\"", screen);
		Assert.Equal("75", Play.Saved("PlayerDeck1"));
		// Clears GlobalParam as a fresh start would. The second Run then reads the saved prefs
		// file again.
		Play.ResetGlobalParam();
		screen = Play.Run("Home", "wait 0.1\n", saved: File.ReadAllLines(Play.Prefs));
		Assert.Matches("Card: \\[card75\\]\n(.*\n){5}Number: \"2\"", screen);
	}

	[Fact]
	public void WithNoSavedCollectionTheDeckCardsAreAllInUse()
	{
		string screen = Play.Run("Home", "wait 0.1\nclick ChangeButton 0\nclick CardPlate(Clone) 1\n");
		// Without HaveCard lines only eight card plates are listed, and picking one prints
		// nothing.
		Assert.Equal(8, Regex.Matches(screen, "CardPlate\\(Clone\\): ").Count);
		Assert.EndsWith("> click CardPlate(Clone) 1\n", screen);
		Assert.Equal("13", Play.Saved("PlayerDeck0"));
	}

	[Fact]
	public void ClosingTheDeckWindowShowsTheHomeAndTheAd()
	{
		string screen = Play.Run("Home", "wait 0.1\nclick CloseButton\n");
		// Closing shows the ad banner, then the home screen and the player state plate, and hides
		// the deck window last.
		Assert.EndsWith("> click CloseButton\nad banner shown\nshow Home\nshow PlayerStatePlate\nhide DeckWindow\n", screen);
	}

	[Fact]
	public void FirstPostPaysTenGoldThenTheButtonPostsTheCard()
	{
		string screen = Play.Run("Home", "wait 0.1\nclick TwitterButton\nclick PostButton\n", saved: "Gold\t5");
		Assert.Contains("> click TwitterButton\nshow TwitterWindow\n", screen);
		// The first post adds 10 gold, taking 5 to 15; the new total is also saved.
		Assert.Matches("> click PostButton\npost Twitter: .*\nGold: \"15\"\nhide TwitterWindow\n", screen);
		Assert.Equal("15", Play.Saved("Gold"));

		// Once paid, both posts name the card, and a normal card after it gets the game's text again.
		string card = "ウルトラレアカード [" + CardData.CardNameJp[75] + "] ゲット！ #";
		// Reads Engine's private static object list by reflection, in order to call PostTwitter
		// directly.
		var objects = (List<GameObject>)typeof(Engine).GetField("objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		var social = objects.Find(o => o.name == "SocialWindow").GetComponent<SocialWindow>();
		// Gives this call a fresh writer, so that only its own output is checked.
		Engine.Out = new StringWriter();
		social.PostTwitter();
		Assert.StartsWith("post Twitter: " + card, Engine.Out.ToString());
		Assert.Contains("post Twitter: " + card, Play.More("click TwitterButton"));
		// Card 13 is a normal card, so the post uses the game's general text.
		social.getCardID = 13;
		Assert.Contains("post Twitter: 己の戦略で勝ち抜け！", Play.More("click TwitterButton"));
	}

	[Fact]
	public void GachaCardShowsActThenAtkThenLife()
	{
		string screen = Play.Run("Home", "wait 0.5\nwait 0.35\nwait 0.35\nwait 0.35\n");
		// After the 0.5 s start, the card shows ACT, then ATK, then LIFE, 0.35 s apart.
		Assert.Contains("> wait 0.35\nshow ACT\nACT: \"2\"\n> wait 0.35\nshow ATK\nATK: \"6\"\n> wait 0.35\nshow LIFE\nLIFE: \"12\"\n", screen);
	}
}
