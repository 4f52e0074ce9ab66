using UnityEngine;

/// <summary>
/// Draws the enabled items of the active screen. Items are laid out on a 1024x768 design screen.
/// </summary>
public class Menu : MonoBehaviour {
	public static Menu Instance;
	public GameObject ActiveMenuScreen;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		foreach (MenuItem item in GetComponentsInChildren<MenuItem>()) {
			item.Init();
		}
	}

	void OnGUI()
	{
		foreach (MenuItem item in ActiveMenuScreen.GetComponentsInChildren<MenuItem>()) {
			if (item.enabled) {
				item.Draw();
			}
		}
	}

	/// <summary>
	/// Scales by the screen height and keeps the rect at its anchored side: left, centre or right.
	/// </summary>
	public static Rect TransformRect(Rect r, TextAnchor alignment)
	{
		float scale = Screen.height / 768f;
		float x = r.x * scale;
		if ((int)alignment % 3 == 1) {
			x = Screen.width / 2f + (r.x - 512) * scale;
		} else if ((int)alignment % 3 == 2) {
			x = Screen.width - (1024 - r.x) * scale;
		}
		return new Rect(x, r.y * scale, r.width * scale, r.height * scale);
	}
}
