using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;
	public AudioSource SemaphoreStart;
	public AudioSource SemaphoreLight;
	public AudioSource SemaphoreGo;

	void Awake()
	{
		Instance = this;
	}

	public void PlaySemaphoreStart()
	{
		SemaphoreStart.Play();
	}

	public void PlaySemaphoreLight()
	{
		SemaphoreLight.Play();
	}

	public void PlaySemaphoreGo()
	{
		SemaphoreGo.Play();
	}
}
