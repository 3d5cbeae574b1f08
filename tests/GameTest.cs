using System.IO;
using System.Linq;
using GooglePlayGames;
using Heyzap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and PlayerPrefs, with the stand-ins' output in Log.
/// </summary>
public class GameTest
{
	StringWriter output	=	new StringWriter();

	public GameTest()
	{
		Engine.Clear();
		AdsManager.isStarted	=	false;
		HeyzapAds.fetchTime	=	1;
		PlayGamesPlatform.refuseSignIn	=	false;
		System.Console.SetOut(output);
	}

	protected string Log { get { return output.ToString(); } }

	protected void ClearLog()
	{
		output.GetStringBuilder().Clear();
	}

	protected int Count(string text)
	{
		return Log.Split(text).Length - 1;
	}

	protected static void Frames(int count)
	{
		for(int i=0;i<count;i++)	Engine.Frame(0.02f);
	}

	protected static void Run(float seconds)
	{
		Frames((int)(seconds / 0.02f + 0.5f));
	}

	/// <summary>
	/// The title screen for 2.5 s, long enough for the launch ad and the next fetch, then the game
	/// screen, not yet started.
	/// </summary>
	protected static void StartRun()
	{
		Scenes.Title();
		Run(2.5f);
		Engine.UnloadScene();
		Scenes.Game();
	}

	protected static void Drive(float speed)
	{
		CarControl.instance.speed	=	new Vector3(0, 0, speed);
	}

	protected static void MoveCar(float x, float y, float z)
	{
		CarControl.instance.transform.position	=	new Vector3(x, y, z);
	}

	protected static float[] ActiveRoads()
	{
		return Engine.objects.Where(g => g.activeSelf && g.name.StartsWith("Road_")).Select(g => g.transform.position.z).OrderBy(z => z).ToArray();
	}
}
