// The Home scene: the deck window and its plates, the organization window, the home with its ad banner, the
// player state plate, the social window and a gacha card, wired as the scene would.
using UnityEngine;

static class HomeScene
{
	const int RareCard = 75;

	public static void Build()
	{
		SoundController sound = Make.Sound("se0");

		GameObject home = Make.Object("Home", null, 0, 0, false);
		home.AddComponent<AdMobBanner>();
		GameObject statePlate = Make.Object("PlayerStatePlate", null, 0, 0.9f, false);

		GameObject deck = Make.Object("DeckWindow", null);
		deck.tag = "DeckWindow";
		var deckWindow = deck.AddComponent<DeckWindow>();
		// Added after DeckWindow, so that its Start reads the deck that DeckWindow.Start loads.
		deckWindow.getCardData = deck.AddComponent<GetCardData>();
		Localized("Title", deck, 0, 0.9f, "デッキ編成", "Deck");
		deckWindow.StartChooseCard = Make.Object("StartChooseCard", deck, 0, 0.75f);
		deckWindow.lineMargin = 0.15f;
		deckWindow.Grid = Make.Object("Grid", deck);
		deckWindow.Grid.AddComponent<UIGrid>();
		deckWindow.deckCardPlate = DeckPlate();
		deckWindow.changeCardId = new int[2];
		deckWindow.playerStatePlate = statePlate;
		deckWindow.soundController = sound;
		deckWindow.homeObj = home;
		Make.Button("CloseButton", deck, 0.5f, 0.9f, deckWindow, "CloseWindow");

		deckWindow.OrganaizationWindow = Make.Object("OrganaizationWindow", null, 0, 0, false);
		var organaization = deckWindow.OrganaizationWindow.AddComponent<OrganaizationController>();
		Localized("Title", deckWindow.OrganaizationWindow, 0, 0.9f, "カード選択", "Choose a card");
		organaization.cardPlate = CardPlate(organaization);
		organaization.lineMargin = 0.15f;
		organaization.deckWindow = deckWindow;

		GameObject socialObj = Make.Object("SocialWindow", null, 0, -0.5f);
		var social = socialObj.AddComponent<SocialWindow>();
		social.getCardID = RareCard;
		social.goldNum = Make.Label("Gold", socialObj, 0.3f, 0);
		social.twitterWindow = Make.Object("TwitterWindow", socialObj, 0, 0.3f, false);
		Localized("Message", social.twitterWindow, 0, 0, "ツイートで10ゴールドプレゼント！", "Tweet and get 10 gold!");
		Make.Button("PostButton", social.twitterWindow, -0.2f, -0.1f, social, "PostTwitter");
		Make.Button("CancelButton", social.twitterWindow, 0.2f, -0.1f, social, "CloseWindow");
		Make.Button("TwitterButton", socialObj, 0, 0, social, "CardTwitterButton");

		GameObject gatya = Make.Sprite("GatyaCard", null, 0, -0.2f, "card" + RareCard).gameObject;
		var card = gatya.AddComponent<GatyaCard>();
		card.AtObj = Param("ATK", gatya, -0.1f, 2);
		card.LifeObj = Param("LIFE", gatya, 0, 3);
		card.SpeedObj = Param("ACT", gatya, 0.1f, 4);
	}

	// A label whose English text locaraizText puts in place when the system language is not Japanese.
	static void Localized(string name, GameObject parent, float x, float y, string text, string enText)
	{
		Make.Label(name, parent, x, y, text).gameObject.AddComponent<locaraizText>().enText = enText;
	}

	// One deck card a plate: row, name, ATK, LIFE, ACT, cost, skill, number and rarity; its card picture
	// shares the plate's labels.
	static GameObject DeckPlate()
	{
		GameObject plate = Engine.Prefab("DeckCardPlate");
		var p = plate.AddComponent<DeckCardPlate>();
		p.card = CardView(plate);
		p.DeckNumText = Make.Label("Number", plate, -0.6f, 0);
		p.typeText = Make.Label("Row", plate, -0.5f, 0);
		p.nameText = p.card.nameText;
		p.atText = p.card.atText;
		p.LifeText = p.card.lifeText;
		p.SpeedText = p.card.timeText;
		p.CostText = p.card.costText;
		p.SkillName = Make.Label("SkillName", plate, 0.2f, 0);
		p.SkillText = Make.Label("Skill", plate, 0.2f, -0.05f);
		p.reartyText = Make.Label("Rarity", plate, 0.5f, 0);
		p.reartyTextColor = new Color[8];
		Make.Button("ChangeButton", plate, 0.5f, -0.05f, p, "ChangeCardButton");
		return plate;
	}

	// One owned card a plate, its count on the plate, chosen by a click on it.
	static GameObject CardPlate(OrganaizationController organaization)
	{
		GameObject plate = Engine.Prefab("CardPlate");
		plate.AddComponent<UILabel>();
		CardView(plate);
		plate.AddComponent<UIButton>().onClick.Add(new EventDelegate(organaization, "ChooseCard"));
		return plate;
	}

	static CardView CardView(GameObject plate)
	{
		var view = plate.AddComponent<CardView>();
		view.cardSprite = Make.Sprite("Card", plate, -0.4f, 0, "");
		view.nameText = Make.Label("Name", plate, -0.3f, 0);
		view.atText = Make.Label("ATK", plate, -0.3f, -0.05f);
		view.lifeText = Make.Label("LIFE", plate, -0.2f, -0.05f);
		view.timeText = Make.Label("ACT", plate, -0.1f, -0.05f);
		view.costText = Make.Label("Cost", plate, -0.1f, 0);
		return view;
	}

	static GameObject Param(string name, GameObject card, float x, int column)
	{
		GameObject go = Make.Label(name, card, x, -0.1f, CardData.CardDatas[RareCard, column].ToString()).gameObject;
		go.SetActive(false);
		return go;
	}
}
