using UnityEngine;

/// <summary>
/// The settings screen; shows the sign-in or the sign-out button for Google Play Games.
/// </summary>
public class Settings : MonoBehaviour 
{
	public	static Settings instance;
	public	GameObject	signInButton, signOutButton;
	
	void Awake()
	{
		instance	=	this;
	}
	
	void Start()
	{
		SetGoogleAuthenticatedStatus();
	}
	
	public	void	SetGoogleAuthenticatedStatus()
	{
		bool	authenticated	=	Social.localUser.authenticated;
		signInButton.SetActive(!authenticated);
		signOutButton.SetActive(authenticated);
	}
}
