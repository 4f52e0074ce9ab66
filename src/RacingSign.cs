using UnityEngine;

public class RacingSign : MenuMultiTexture {
	public float SemaphoreDelay = 0.5f;

	/// <summary>
	/// -1 means hidden.
	/// </summary>
	[HideInInspector]
	public int Index = -1;

	public override void Draw()
	{
		if (Index < 0 || Index >= Textures.Length) {
			return;
		}
		GUI.DrawTexture(Position, Textures[Index]);
	}

	public void ShowSign(int index)
	{
		Index = index;
	}

	public void HideSign()
	{
		Index = -1;
	}
}
