/*
 * Persistent singleton that reports game events to Unity Analytics as custom events, each with its
 * own parameter dictionary. Copies created when a scene loads again destroy themselves, so callers
 * keep reaching the first one through instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsIntegration : MonoBehaviour
{
	public static AnalyticsIntegration instance;
	
    static Dictionary<string, object> dict = new Dictionary<string,object>();
	
	void Awake()
	{
		if(instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
		
        instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public	void	EventRunStarted (string character, string location)
	{
		// A fresh dictionary per event keeps keys from an earlier event, such as location, out of
		// this one.
		dict	=	new Dictionary<string, object>();
		dict["character"]	=	character;
		dict["location"]	=	location;
		CustomEvent("RunStarted", dict);
	}
	
	public	void	EventRunFinished (float distance, int score, int closeCalls, int cash)
	{
		dict	=	new Dictionary<string, object>();
		// distance is sent as given; ScoreManager passes the final z distance divided by 1000.
		dict["distance"]	=	distance;
		dict["score"]	=	score;
		dict["closeCalls"]	=	closeCalls;
		dict["cash"]	=	cash;
		CustomEvent("RunFinished", dict);
	}
	
	public	void	EventCarPurchased(string car)
	{
		dict	=	new Dictionary<string, object>();
		dict["car"]	=	car;
		CustomEvent("CarPurchased", dict);
	}
	
	public	void	EventLocationPurchased(string location)
	{
		dict	=	new Dictionary<string, object>();
		dict["location"]	=	location;
		CustomEvent("LocationPurchased", dict);
	}
	
	public	void	EventGetCashRewardedVideoPushed(bool pushed)
	{
		dict	=	new Dictionary<string, object>();
		dict["pushed"]	=	pushed;
		CustomEvent("GetCashRewardedVideoPushed", dict);
	}
	
	public	void	EventMoreGamesPushed(bool pushed)
	{
		dict	=	new Dictionary<string, object>();
		dict["pushed"]	=	pushed;
		CustomEvent("MoreGamesPushed", dict);
	}
	
	void CustomEvent(string eventName, Dictionary<string, object> eventData)
	{
		Analytics.CustomEvent(eventName, eventData);
	}
}
