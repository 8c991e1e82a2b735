/*
 * Builds and sends Twitter posts through SocialConector, localized by GlobalParam.langage, where 0
 * picks the Japanese text, hashtag and link and any other value the English ones. The PlayerPrefs
 * key CanpeanFlg gates the flow. Before the key exists, CardTwitterButton only opens
 * twitterWindow, and PostTwitter posts the game intro, grants 10 gold and stores the key. After
 * that, both methods post about the card at getCardID, worded by column 0 of CardDatas.
 */
using UnityEngine;

public class SocialWindow : MonoBehaviour
{

		public string text;

		public int getCardID;

		public UILabel goldNum;
		public GameObject twitterWindow;
		private string postTextJp = "己の戦略で勝ち抜け！戦略的カードバトル：デモンズタワー";
		private string postTextEn = "Aim for the top level of the tower that demons dwell in, the [Demon's Tower]!";
		private string postHushJP = " #デモンズタワー ";
		private string postHushEN = " #Demon's_Tower ";
		private string postURL = "https://game-site.example/jp/";
		private string postURLEn = "https://game-site.example/en/";

		private string reviewURLiOS = "https://app-store.example/app/review-ios";
		private string reviewURLAndroid = "https://app-store.example/app/review-android";


		public void PostTwitter ()
		{
				string text = string.Empty;
				// This branch runs only until CanpeanFlg is saved below, so the 10 gold is granted
				// once for as long as the stored preferences keep that key.
				if (!PlayerPrefs.HasKey ("CanpeanFlg")) {
						if (GlobalParam.langage == 0) {
								text = postTextJp + postHushJP;
								SocialConector.PostMessage (SocialConector.ServiceType.Twitter, text, postURL);
						} else {
								text = postTextEn + postHushEN;
								SocialConector.PostMessage (SocialConector.ServiceType.Twitter, text, postURLEn);
						}
						twitterWindow.SetActive (false);
						GlobalParam.Gold += 10;
						PlayerPrefs.SetInt ("Gold", GlobalParam.Gold);
						// Gold and the flag are written together and saved at once, so a later
						// launch sees both the new balance and that the reward was taken.
						PlayerPrefs.SetInt ("CanpeanFlg", 1);
						PlayerPrefs.Save ();
						goldNum.text = GlobalParam.Gold.ToString ();
				} else {
						string cardName = string.Empty;
						if (GlobalParam.langage == 0) {
								cardName = CardData.CardNameJp [getCardID];
						} else {
								cardName = CardData.CardNameEn [getCardID];
						}
						// The value in column 0 of CardDatas selects the message. Only 2 and 3
						// replace the intro text set just below, so a value of 1 posts the plain
						// game intro with the hashtag.
						int rare = CardData.CardDatas [getCardID, 0];
						text = GlobalParam.langage == 0 ? postTextJp : postTextEn;
					
						switch (rare) {
						case 2:
			
								if (GlobalParam.langage == 0) {
										text = "スーパーレアカード [" + cardName + "] ゲット！";
								} else {
										text = "Getting Super Rare Card [" + cardName + "]!";
								}

								break;
			
						case 3:
								if (GlobalParam.langage == 0) {
										text = "ウルトラレアカード [" + cardName + "] ゲット！";
								} else {
										text = "Getting Ultra Rare Card [" + cardName + "]!";
								}
		
								break;
						}
						// The hashtag strings carry their own surrounding spaces, so the link
						// passed separately is not glued to the message text.
						if (GlobalParam.langage == 0) {
								text = text + postHushJP;
								SocialConector.PostMessage (SocialConector.ServiceType.Twitter, text, postURL);
						} else {
								text = text + postHushEN;
								SocialConector.PostMessage (SocialConector.ServiceType.Twitter, text, postURLEn);
						}
		
				}
		}

		public void CardTwitterButton ()
		{
				// Until the reward post has set CanpeanFlg, this button only opens twitterWindow
				// and posts nothing itself.
				if (!PlayerPrefs.HasKey ("CanpeanFlg")) {
						twitterWindow.SetActive (true);
				} else {
						string cardName = string.Empty;
						if (GlobalParam.langage == 0) {
								cardName = CardData.CardNameJp [getCardID];
						} else {
								cardName = CardData.CardNameEn [getCardID];
						}
						int rare = CardData.CardDatas [getCardID, 0];
						// レア以外はゲームの紹介文を投稿する
						text = GlobalParam.langage == 0 ? postTextJp : postTextEn;
			
						switch (rare) {
						case 2:
				
								if (GlobalParam.langage == 0) {
										text = "スーパーレアカード [" + cardName + "] ゲット！";
								} else {
										text = "Getting Super Rare Card [" + cardName + "]!";
								}
				
								break;
			
						case 3:
								if (GlobalParam.langage == 0) {
										text = "ウルトラレアカード [" + cardName + "] ゲット！";
								} else {
										text = "Getting Ultra Rare Card [" + cardName + "]!";
								}
								break;
						}
						if (GlobalParam.langage == 0) {
								text = text + postHushJP;
								SocialConector.PostMessage (SocialConector.ServiceType.Twitter, text, postURL);
						} else {
								text = text + postHushEN;
								SocialConector.PostMessage (SocialConector.ServiceType.Twitter, text, postURLEn);
						}
				}
		}

		/// <summary>
		/// Hides the window without posting or setting CanpeanFlg, so the next CardTwitterButton
		/// press opens it again.
		/// </summary>
		public void CloseWindow ()
		{
				twitterWindow.SetActive (false);
		}
}
