// What the scene builders share: each helper makes one object as the scene in the editor would hold it.
using UnityEngine;

static class Make
{
	public static GameObject Object(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, float x, float y, string text = "")
	{
		var label = Object(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	// A fixed label whose English text LangageLabel puts in place when the language is not Japanese.
	public static UILabel Label(string name, GameObject parent, float x, float y, string text, string enText)
	{
		UILabel label = Label(name, parent, x, y, text);
		label.gameObject.AddComponent<LangageLabel>().text = enText;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, float x, float y, string spriteName)
	{
		var sprite = Object(name, parent, x, y).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static GameObject Button(string name, GameObject parent, float x, float y, MonoBehaviour target, string method)
	{
		GameObject go = Object(name, parent, x, y);
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		return go;
	}

	public static BoxCollider Collider(GameObject go, float width, float height)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 0);
		return box;
	}

	// The object tagged SoundController: sound effect n is the clip names[n], and the music "bgm".
	public static SoundController Sound(params string[] names)
	{
		GameObject go = Object("SoundController", null);
		go.tag = "SoundController";
		var sound = go.AddComponent<SoundController>();
		sound.soundEffectSource = go.AddComponent<AudioSource>();
		sound.bgmSource = go.AddComponent<AudioSource>();
		sound.bgmSource.clip = new AudioClip("bgm");
		sound.soundEffects = System.Array.ConvertAll(names, n => new AudioClip(n));
		return sound;
	}
}
