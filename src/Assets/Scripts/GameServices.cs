/*
 * Persistent singleton that starts Google Play Games services when it wakes; later copies destroy
 * themselves.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class GameServices : MonoBehaviour
	{
		public static GameServices instance;
		
		void Awake()
		{
			if(instance != null && instance != this)
			{
				Destroy(this.gameObject);
				return;
			}
	        instance = this;
			DontDestroyOnLoad(gameObject);
			GameServicesManager.Start();
		}
	}
}
