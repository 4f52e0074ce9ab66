using UnityEngine;

public abstract class IGameListener : MonoBehaviour {
	public virtual void GameStart() {}
	public virtual void GameRestart() {}
	public virtual void GameStopped() {}
}
