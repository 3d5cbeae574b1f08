// Starts the game: runs the title screen a few seconds, then the game screen with the player's steps,
// each throttle,steer,seconds. It prints the HUD about once a second and the windows at game over.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float frameTime	=	0.02f;

	public static int Main(string[] args)
	{
		float[][] steps	=	args.Select(a => a.Split(',').Select(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray()).ToArray();
		if(steps.Any(s => s.Length != 3 || s.Any(float.IsNaN)))
		{
			Console.Error.WriteLine("Each step is throttle,steer,seconds: for example 1,0,40 1,1,10 is full throttle for 40 s, then throttle and steer right for 10 s.");
			return 2;
		}

		GameObject titleCar	=	Scenes.Title();
		for(int f=0;f<200;f++)
		{
			// The title's animation rolls the car forward.
			titleCar.transform.position	+=	new Vector3(0, 0, 100 * frameTime);
			Engine.Frame(frameTime);
		}
		Engine.UnloadScene();

		Scenes.Game();
		UIManager ui	=	UIManager.instance;
		int frame	=	0;
		foreach(float[] step in steps)
		{
			Engine.SetAxis("Vertical", step[0]);
			Engine.SetAxis("Horizontal", step[1]);
			for(int f=0;f<Math.Round(step[2] / frameTime);f++)
			{
				Engine.Frame(frameTime);
				if(++frame % 50 == 0)
				{
					Console.WriteLine("HUD: score " + ui.scoreText.text + ", high speed " + ui.highSpeedTimeText.text + " s, combo " + ui.closeCallComboText.text);
				}
				if(GameController.instance.gameState == GameController.GameState.GameOver)
				{
					Console.WriteLine("Game over:");
					foreach(Text t in ui.gameOverTexts)	Console.WriteLine("  " + t.gameObject.name + ": " + t.text);
					if(ui.rateUsDialog.activeSelf)	Console.WriteLine("The rate us dialog opened.");
					return 0;
				}
			}
		}
		Console.WriteLine("The run did not end: the car is still on the road.");
		return 0;
	}
}
