using UnityEngine;

public class MenuText : MenuItem {
	public string Text;

	public override void Draw()
	{
		GUI.Label(Menu.TransformRect(Position, Alignment), Text);
	}
}
