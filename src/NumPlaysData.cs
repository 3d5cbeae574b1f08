using UnityEngine;

/// <summary>
/// Counts the plays today and the days on which the game was started; persists across scenes.
/// </summary>
public class NumPlaysData : MonoBehaviour 
{
	public	static NumPlaysData instance;
	[HideInInspector]
	public	int	numPlays;
	[HideInInspector]
	public	int	numDays;
	
	void Awake()
	{
		if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
		
        instance = this;
		DontDestroyOnLoad(gameObject);
		
		// A new day restarts the plays and the best distance of the day.
		string	today	=	System.DateTime.Now.ToString("yyyy-MM-dd");
		if(GameData.GetLastPlayDay() != today)
		{
			GameData.SetLastPlayDay(today);
			GameData.SetNumPlaysToday(0);
			GameData.SetBestDistanceToday(0);
			GameData.SetNumDays(GameData.GetNumDays() + 1);
		}
		numPlays	=	GameData.GetNumPlaysToday();
		numDays		=	GameData.GetNumDays();
	}
}
