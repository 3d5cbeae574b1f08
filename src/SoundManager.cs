/*
 * Persistent singleton that plays the button and crash clips as one-shots; copies created on later
 * scene loads destroy themselves. Start reads sound on/off and volume from GameData once, so later
 * changes apply only if soundEnabled or audioSource.volume is set directly.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public	static SoundManager instance;
	public AudioClip clipButton, clipCrash;
	[HideInInspector]
	public AudioSource audioSource;
	public bool soundEnabled;
	
	void Awake()
	{
		if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
		
        instance = this;
		DontDestroyOnLoad(gameObject);
		
		audioSource	=	gameObject.GetComponent<AudioSource>();
	}
	
	void Start()
	{
		soundEnabled	=	GameData.GetSound();
		float	soundVolume	=	GameData.GetSoundVolume();
		audioSource.volume	=	soundVolume;
	}

	public void PlayClipButton ()
	{
		PlayClip(clipButton);
	}
	
	public void PlayClipCrash ()
	{
		PlayClip(clipCrash);
	}
	
	void PlayClip(AudioClip clip)
	{
		// A null clip or disabled sound plays nothing.
		if(soundEnabled && clip != null)
		{
			// One-shot clips play at the camera's position with this source's volume.
			AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, audioSource.volume);
		}
	}
}
