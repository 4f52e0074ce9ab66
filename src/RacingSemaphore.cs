/*
 * Draws one light texture chosen by Index, only on racing levels and while Index is in range, with
 * -1 hiding it. ShowSemafor starts at 0; ShowNextLight advances, playing the go sound on the last
 * texture.
 */
using UnityEngine;

public class RacingSemaphore : MenuMultiTexture 
{
	public float SemaphoreDelay = 1f;

	[HideInInspector]
	public int Index = -1;

	public override void Draw ()
	{
		if(ParkingChecker.I.CurrentParkingRequired != LevelData.LevelType.Racing)
		{	
			return; // other game types dont have semaphore
		}

		if(Index < 0 || Index >= Textures.Length)
		{
			return;
		}

		GUI.DrawTexture(Position, Textures[Index]);
	}

	public void ShowSemafor()
	{
		SoundManager.Instance.PlaySemaphoreStart();
		enabled = true;
		Index = 0;
	}

	public void ShowNextLight()
	{
		if(++Index == Textures.Length - 1)
		{
			SoundManager.Instance.PlaySemaphoreGo();
		}
		else
		{
			SoundManager.Instance.PlaySemaphoreLight();
		}
	}

	public void HideSemafor()
	{
		enabled = false;
		Index = -1;
	}
}
