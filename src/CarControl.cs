using UnityEngine;

/// <summary>
/// The player's car: the Vertical axis speeds it up and slows it down, the Horizontal axis moves it
/// sideways.
/// </summary>
public class CarControl : MonoBehaviour 
{
	public	static CarControl instance;
	/// <summary>
	/// In m/s.
	/// </summary>
	[HideInInspector]
	public	Vector3	speed;
	
	public	float	acceleration	=	5f;
	public	float	maxSpeed		=	65f;
	public	float	sideSpeed		=	5f;
	
	void Awake()
	{
		instance	=	this;
	}
	
	void Start()
	{
		// The camera follows the car it is handed here.
		Camera.main.GetComponent<FollowTarget>().target	=	transform;
	}
	
	void Update()
	{
		if(GameController.instance.gameState != GameController.GameState.Playing)
		{
			return;
		}
		
		speed.z	=	Mathf.Clamp(speed.z + Input.GetAxis("Vertical") * acceleration * Time.deltaTime, 0, maxSpeed);
		speed.x	=	Input.GetAxis("Horizontal") * sideSpeed;
		transform.position	+=	speed * Time.deltaTime;
	}
}
