/*
 * Gives lazy access to one component of type T: Instance returns a cached or found object, or
 * creates one on a new persistent GameObject, and returns null once the application is quitting.
 */
using UnityEngine;
using System;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	
	private static T _instance;
	[SerializeField] private static object _lock = new System.Object();
	private static bool applicationIsQuitting = false;
	
	public static T Instance {
		get {
			if (applicationIsQuitting) {
				return null;
			}
			
			lock(_lock) {
				if ( _instance == null ) {
					
					_instance = (T)FindObjectOfType( typeof(T) );
					
					// When more than one exists, the first one found is returned and no other is
					// created.
					if ( FindObjectsOfType( typeof(T) ).Length > 1 ) {
						return _instance;
					}
					
					if ( _instance == null ) {
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<T> ();
						singleton.name = "(singleton)" + typeof(T).Name.ToString ();
						
						DontDestroyOnLoad (singleton);
					}
				}
				
				return _instance;
			}
		}
	}
	
	private void OnApplicationQuit () {
		applicationIsQuitting = true;
	}

	// Any other destroy leaves Instance to find or create the next one.
	public void OnDestroy () {
	}
}
