using UnityEngine;

public class MenuTexture : MenuItem {
	public Texture Texture;
	public Color Accent = Color.white;

	public override void Draw()
	{
		Color c = GUI.color;
		GUI.color = Accent;
		GUI.DrawTexture(Menu.TransformRect(Position, Alignment), Texture);
		GUI.color = c;
	}
}
