using UnityEngine;

/// <summary>
/// Keeps one live instance of T: the first one found (or made) survives scene loads, and a later
/// copy destroys itself.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T>();
				if (instance == null) {
					instance = (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
				}
			}
			return instance;
		}
	}

	protected virtual void Awake () {
		if (this != Instance) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}
}
