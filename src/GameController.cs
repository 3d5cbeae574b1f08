using UnityEngine;

public class GameController : MonoBehaviour 
{
	public	static GameController instance;
	
	public	enum GameState
	{
		Playing,
		GameOver
	}
	
	[HideInInspector]
	public	GameState	gameState;
	
	/// <summary>
	/// A run starts as soon as the game scene loads.
	/// </summary>
	void Awake()
	{
		instance	=	this;
		gameState	=	GameState.Playing;
	}
}
