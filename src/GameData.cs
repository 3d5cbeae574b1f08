using UnityEngine;

/// <summary>
/// Saved game values, kept in PlayerPrefs with their defaults.
/// </summary>
public static class GameData
{
	/// <summary>
	/// Seconds between two interstitials.
	/// </summary>
	public	const	float	adsCooldown	=	60f;
	
	public	static	int		GetCash()
	{
		return PlayerPrefs.GetInt("Cash", 0);
	}
	
	public	static	void	SetCash(int cash)
	{
		PlayerPrefs.SetInt("Cash", cash);
	}
	
	public	static	bool	GetSound()
	{
		return PlayerPrefs.GetInt("Sound", 1) == 1;
	}
	
	public	static	float	GetSoundVolume()
	{
		return PlayerPrefs.GetFloat("SoundVolume", 1f);
	}
	
	/// <summary>
	/// The no ads purchase; nothing in the game sells it yet.
	/// </summary>
	public	static	bool	GetNoAds()
	{
		return PlayerPrefs.GetInt("NoAds", 0) == 1;
	}
	
	/// <summary>
	/// True until a sign-in fails, so the first launch signs in.
	/// </summary>
	public	static	bool	GetGameServicesAuthenticate()
	{
		return PlayerPrefs.GetInt("GameServicesAuthenticate", 1) == 1;
	}
	
	public	static	void	SetGameServicesAuthenticate(bool authenticate)
	{
		PlayerPrefs.SetInt("GameServicesAuthenticate", authenticate ? 1 : 0);
	}
	
	public	static	bool	GetShowRateUsDialog()
	{
		return PlayerPrefs.GetInt("ShowRateUsDialog", 1) == 1;
	}
	
	public	static	float	GetBestDistanceToday()
	{
		return PlayerPrefs.GetFloat("BestDistanceToday", 0);
	}
	
	public	static	void	SetBestDistanceToday(float distance)
	{
		PlayerPrefs.SetFloat("BestDistanceToday", distance);
	}
	
	public	static	int		GetNumPlaysToday()
	{
		return PlayerPrefs.GetInt("NumPlaysToday", 0);
	}
	
	public	static	void	SetNumPlaysToday(int numPlays)
	{
		PlayerPrefs.SetInt("NumPlaysToday", numPlays);
	}
	
	public	static	int		GetNumDays()
	{
		return PlayerPrefs.GetInt("NumDays", 0);
	}
	
	public	static	void	SetNumDays(int numDays)
	{
		PlayerPrefs.SetInt("NumDays", numDays);
	}
	
	/// <summary>
	/// The last day the game was started, as yyyy-MM-dd.
	/// </summary>
	public	static	string	GetLastPlayDay()
	{
		return PlayerPrefs.GetString("LastPlayDay", "");
	}
	
	public	static	void	SetLastPlayDay(string day)
	{
		PlayerPrefs.SetString("LastPlayDay", day);
	}
	
	public	static	void	ResetAdsCooldown()
	{
		PlayerPrefs.SetFloat("AdsCooldown", adsCooldown);
	}
	
	public	static	float	GetAdsCooldown()
	{
		return PlayerPrefs.GetFloat("AdsCooldown", adsCooldown);
	}
}
