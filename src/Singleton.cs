using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component {
	private static T instance;

	/// <summary>
	/// Resolves lazily: an existing scene instance first, else a new unnamed GameObject with T
	/// added.
	/// </summary>
	public static T Instance{
		get{
			//If instance is null, try find it in scene first before creating new gameobject for it
			if (instance == null) {
				instance = FindObjectOfType<T>();
				
				//If not found in scene, create new gameobject for it
				if(instance == null){
					GameObject obj = new GameObject(string.Empty);
					instance = obj.AddComponent<T>();
				}
			}
			return instance;
		}
	}

	void Awake(){
		// Kept across scene loads; a duplicate found in Awake destroys its own GameObject.
		DontDestroyOnLoad(gameObject);
		
		// If another instance already exist, then destroy this gameobject
		if (instance == null) {
			instance = this as T;
		}else if (instance != this){
			Destroy(gameObject);
		}
	}
}
