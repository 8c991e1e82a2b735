// Stand-in for the NGUI widget kit: widgets, labels, sprites, sliders and grids hold what the game sets on
// them, and the stand-in engine's screen prints the labels' texts and the sprites' names.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = new Color(1, 1, 1);
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public Color gradientTop = new Color(1, 1, 1);
	public Color gradientBottom = new Color(1, 1, 1);

	public string text { get { return mText; } set { mText = value ?? ""; } }

	internal override string Shown() { return "\"" + mText.Replace("\n", "\\n") + "\""; }
}

public class UISprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] string mSpriteName = "";
	public Flip flip;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

	internal override string Shown() { return "[" + mSpriteName + "]"; }
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight;
}
