using UnityEngine;

/// <summary>
/// Like Singleton, but Instance creates the object when none exists, it survives scene loads and
/// a second copy destroys itself.
/// </summary>
public class PersistentSingleton<T> : MonoBehaviour where T : Component
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this as T;
		DontDestroyOnLoad(gameObject);
	}
}
