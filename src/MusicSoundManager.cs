/*
 * Keeps one music player across scene loads: a later copy destroys its own object in Awake, while
 * the kept one plays its AudioSource from Start.
 */
using UnityEngine;

public class MusicSoundManager : MonoBehaviour 
{
	public	static MusicSoundManager instance;
	[HideInInspector]
	public AudioSource audioSource;
	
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
}
