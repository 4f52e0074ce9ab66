using UnityEngine;

/// <summary>
/// Found lazily in the scene, so a destroyed instance is looked up again.
/// </summary>
public class ALRORIOSingleton<T> : MonoBehaviour where T : ALRORIOSingleton<T> {
	private static T instance;

	public static T I {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
