// The engine's part: builds the title and game screens from the game's classes as their Unity scenes
// would (objects, tags, inspector fields), then wakes them all at once, as a scene load does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The title and game screens are built as static members that share one queue of inactive objects,
/// filled by Make and emptied by Load.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Objects built for the screen being assembled stay inactive here until Load wakes them, so
	/// every Awake runs only after the builder has filled in all inspector fields, such as the
	/// sound clips and UI labels.
	/// </summary>
	static List<GameObject> loading	=	new List<GameObject>();

	/// <summary>
	/// Builds the title screen and returns its car, which the title's animation rolls forward.
	/// </summary>
	public static GameObject Title()
	{
		Make("AdsInit").AddComponent<AdsInit>();
		Make("Analytics").AddComponent<AnalyticsIntegration>();
		Make("GameServices").AddComponent<Assets.Scripts.GameServices>();
		GameObject sound	=	Make("SoundManager");
		sound.AddComponent<AudioSource>();
		SoundManager soundManager	=	sound.AddComponent<SoundManager>();
		soundManager.clipButton	=	new AudioClip { name = "button" };
		soundManager.clipCrash	=	new AudioClip { name = "crash" };
		GameObject music	=	Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicSoundManager>();
		Make("NumPlaysData").AddComponent<NumPlaysData>();
		Settings settings	=	Make("Settings").AddComponent<Settings>();
		settings.signInButton	=	Make("SignInButton");
		settings.signOutButton	=	Make("SignOutButton");
		Make("AdsTitle").AddComponent<AdsTitle>();
		Make("Road").AddComponent<RoadGeneratorTitle>().roadPrefabs	=	RoadPrefabs();
		// The title car has only its Transform and a tag; it is returned so the caller can move
		// it.
		GameObject car	=	Make("TitleCar", "Player");
		Load();
		return car;
	}

	public static void Game()
	{
		GameObject car	=	Make("Car", "Player");
		car.AddComponent<CarControl>();
		car.AddComponent<AudioSource>();
		PlayerSoundManager engineSound	=	car.AddComponent<PlayerSoundManager>();
		engineSound.lowSoundPitch	=	0.8f;
		engineSound.highSoundPitch	=	1.3f;
		Make("Road").AddComponent<RoadGenerator>().roadPrefabs	=	RoadPrefabs();
		Make("GameController").AddComponent<GameController>();
		Make("ScoreManager").AddComponent<ScoreManager>();
		UIManager ui	=	Make("UI").AddComponent<UIManager>();
		ui.scoreText			=	Label("Score");
		ui.highSpeedTimeText	=	Label("High speed time");
		ui.closeCallComboText	=	Label("Combo");
		ui.closeCallText		=	Label("Close call");
		// These are built with Hidden rather than Make, so Load leaves the game over window and
		// the rate us dialog inactive until UIManager activates them. Program reads
		// rateUsDialog.activeSelf to tell whether the dialog opened.
		ui.gameOverWindow		=	Hidden("GameOverWindow");
		ui.rateUsDialog			=	Hidden("RateUsDialog");
		// The order must match the values in UIManager.ShowGameOverWindow, which writes its nine
		// values into gameOverTexts by index, so a shorter array would throw there. Each label's
		// object name is what Program prints beside its value.
		ui.gameOverTexts		=	new[] { "Score", "Distance", "Close calls", "High speed time", "Distance cash", "Close calls cash", "High speed cash", "Cash earned", "Cash" }.Select(Label).ToArray();
		GameObject mainCamera	=	Make("MainCamera", "MainCamera");
		mainCamera.AddComponent<FollowTarget>().offset	=	new Vector3(0, 3, -6);
		mainCamera.AddComponent<InvertCamera>();
		DestroyEffect effect	=	Make("SpeedEffect").AddComponent<DestroyEffect>();
		effect.time	=	3;
		Load();
	}

	static GameObject Make(string name, string tag = "Untagged")
	{
		GameObject g	=	Hidden(name);
		g.tag	=	tag;
		loading.Add(g);
		return g;
	}

	static GameObject Hidden(string name)
	{
		GameObject g	=	new GameObject(name);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Load activates the queued objects in the order Make created them, so Awake runs in that
	/// order too. Clearing the static list keeps a later screen from reactivating this screen's
	/// objects.
	/// </summary>
	static void Load()
	{
		loading.ForEach(g => g.SetActive(true));
		loading.Clear();
	}

	static Text Label(string name)
	{
		return Make(name).AddComponent<Text>();
	}

	/// <summary>
	/// Each of the four road pieces gets a 12 by 300 collider. The pieces are never queued, so Load
	/// does not wake them.
	/// </summary>
	static GameObject[] RoadPrefabs()
	{
		GameObject[] prefabs	=	new GameObject[4];
		for(int i=0;i<prefabs.Length;i++)
		{
			prefabs[i]	=	Hidden("RoadPrefab" + i);
			prefabs[i].AddComponent<BoxCollider>().size	=	new Vector3(12, 1, 300);
		}
		return prefabs;
	}
}
