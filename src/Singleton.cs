/*
 * Generic MonoBehaviour base exposing one static Instance per type T, set in Awake or found on
 * demand.
 */
using UnityEngine;

public class Singleton<T>: MonoBehaviour where T: Component
{
	protected static T _instance;
		
	public static T Instance 
	{
		get {
			if (_instance == null) 
			{
				// Used when Instance is read before any Awake has set it.
				_instance = FindObjectOfType<T>();
			}
				
			return _instance;
		}
	}   
	protected virtual void Awake ()
	{
		if ( !Application.isPlaying )
		{
			return; 
		}
		_instance = this as T; 
	}
}
