// The ENDING scene: the ending text scrolling up, the thanks text and the window back to Home.
using UnityEngine;

static class EndingScene
{
	public static void Build()
	{
		GameObject ending = Make.Object("Ending", null);
		ending.AddComponent<AdMobBanner>();
		var controller = ending.AddComponent<EndingController>();
		// The ending text starts at y -1, and a 20-second TweenPosition carries it, calling
		// EndText when it finishes; EnText holds its English form.
		controller.text = Make.Label("EndText", ending, 0, -1, "ついに塔の最上階の魔王は倒れ、\n地上に平和が戻った。");
		controller.EnText = "At last the demon lord at the top of the tower fell,\nand peace came back to the land.";
		var scroll = controller.text.gameObject.AddComponent<TweenPosition>();
		scroll.duration = 20;
		scroll.onFinished.Add(new EventDelegate(controller, "EndText"));

		// The thanks text and the Home window start hidden; the Home button calls
		// EndingController.Button.
		controller.gladText = Make.Label("GladText", ending, 0, 0, "Thank you for playing!").gameObject;
		controller.gladText.SetActive(false);
		controller.window = Make.Object("Window", ending, 0, -0.5f, false);
		Make.Button("HomeButton", controller.window, 0, 0, controller, "Button");
	}
}
