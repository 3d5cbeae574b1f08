/*
 * Controls the player's audio source. Start applies the saved mute and volume settings, sets the
 * low pitch and starts playback; the pitch methods switch between three pitches set in the
 * inspector. Each new instance overwrites instance, and ad code null-checks it.
 */
using UnityEngine;

public class PlayerSoundManager : MonoBehaviour
{
	public static	PlayerSoundManager	instance;
	[HideInInspector]
	public AudioSource	audioSource;
	private	bool	soundEnabled;
	public	float	lowSoundPitch	=	1f;
	public	float	normalSoundPitch	=	1f;
	public	float	highSoundPitch	=	1f;
	
	void Awake()
	{
		instance	=	this;
		audioSource	=	gameObject.GetComponent<AudioSource>();
	}
	
	void Start()
	{
		soundEnabled	=	GameData.GetSound();
		float	soundVolume	=	GameData.GetSoundVolume();
		audioSource.volume	=	soundVolume;
		if(!soundEnabled)
		{
			audioSource.mute	=	true;
		}
		
		UpdatePitchToLow();
		Play();
	}
	
	public	void	Play()
	{
		audioSource.Play();
	}
	
	public	void	Pause()
	{
		audioSource.Pause();
	}
	
	public	void	UpdatePitchToLow()
	{
		audioSource.pitch	=	lowSoundPitch;
	}
	
	public	void	UpdatePitchToNormal()
	{
		audioSource.pitch	=	normalSoundPitch;
	}
	
	public	void	UpdatePitchToFast()
	{
		audioSource.pitch	=	highSoundPitch;
	}
}
