using UnityEngine;

/// <summary>
/// Gives T one live instance: the one in the scene, else a new object holding a T that survives
/// scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					GameObject gameObject = new GameObject(typeof(T).Name);
					instance = gameObject.AddComponent<T>();
					DontDestroyOnLoad(gameObject);
				}
			}
			return instance;
		}
	}
}
