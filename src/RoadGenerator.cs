/*
 * Builds an endless road by recycling one instance per prefab. Three instances are active at a
 * time in consecutive 300-unit blocks along z. When the player passes the middle block's far half,
 * the rear block returns to the pool and a random unused one is placed ahead. After each shift,
 * the game ends if the player has left the allowed x and y range.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadGenerator : MonoBehaviour
{
	private	Transform	player;
	public	GameObject[]	roadPrefabs;
	private	List<GameObject>	roadInstanceList	=	new List<GameObject>();
	
	private List<int>	roadIdsOriginal	=	new List<int>();
	private	List<int>	roadIdsForRandom	=	new List<int>();
	/// <summary>
	/// Ids of the active blocks from rear [0] to front [2]; none of them is in roadIdsForRandom, so
	/// no prefab appears twice.
	/// </summary>
	private	int[]	roadIdsCurrent	=	new int[3];
	private	int		numRoadsActive	=	3;
	
	private	float	blockSize	=	300f;
	private	float	halfSize;
	private	bool	roadMoved;
	/// <summary>
	/// Starts one block behind the origin, so the first three blocks sit at -300, 0 and 300, and
	/// 600 comes next.
	/// </summary>
	private	float	nextPositionZ	=	-300f;
	
	private float maxPositionX	=	5.5f;
	private float minPositionX	=	-5.5f;
	private float maxPositionY	=	10f;
	private float minPositionY	=	-2f;
	
	void Awake()
	{
		InitRoads();
	}
	
	void InitRoads()
	{
		// At least three prefabs are needed; with fewer, the pool empties during the placement
		// loop and indexing it throws.
		for(int i=0;i<roadPrefabs.Length;i++)
		{
			GameObject	roadInstance	=	Instantiate(roadPrefabs[i]) as GameObject;
			roadInstance.name			=	"Road_" + i.ToString();
			roadInstance.SetActive(false);
			roadInstanceList.Add(roadInstance);
			roadIdsOriginal.Add(i);
		}
		
		roadIdsForRandom.AddRange(roadIdsOriginal);
		
		GameObject	firstRoad	=	roadInstanceList[0];
		firstRoad.SetActive(true);
		halfSize	=	blockSize/2;
		firstRoad.SetActive(false);
		
		for(int i=0;i<numRoadsActive;i++)
		{
			int	randomIndex	=	Random.Range(0,roadIdsForRandom.Count);
			int	nextRoadId	=	roadIdsForRandom[randomIndex];
			roadIdsCurrent[i]	=	nextRoadId;
			roadIdsForRandom.Remove(nextRoadId);

			roadInstanceList[nextRoadId].transform.position	=	new Vector3(0,0,nextPositionZ);
			roadInstanceList[nextRoadId].SetActive(true);
			
			nextPositionZ += blockSize;
		}
	}
	
	void Start()
	{
		player	=	GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Update()
	{
		// The trigger is the middle block's z plus half a block, e.g. 150 when it sits at 0.
		if(player.transform.position.z >= roadInstanceList[roadIdsCurrent[1]].transform.position.z + halfSize && !roadMoved)
		{
			roadMoved	=	true;
			SetNextRoad();
			
			roadMoved	=	false;
			
			if(CarControl.instance != null)
			{
				// Bounds are checked only when a block shifts, so leaving the road is noticed at
				// the next block boundary.
				if(player.transform.position.x < minPositionX || player.transform.position.x > maxPositionX || player.transform.position.y < minPositionY || player.transform.position.y > maxPositionY)
				{
					GameController.instance.gameState	=	GameController.GameState.GameOver;
					ScoreManager.instance.SetGameOver();
				}
			}
		}
	}
	
	void SetNextRoad()
	{
		int previousRoadId	=	roadIdsCurrent[0];
		
		// The rear block returns to the pool before the draw, so it can be picked again at once;
		// with exactly three prefabs it always is.
		roadIdsForRandom.Add(previousRoadId);
		roadInstanceList[previousRoadId].SetActive(false);
		
		roadIdsCurrent[0]	=	roadIdsCurrent[1];
		roadIdsCurrent[1]	=	roadIdsCurrent[2];
		
		int	randomIndex	=	Random.Range(0,roadIdsForRandom.Count);
		int	nextRoadId	=	roadIdsForRandom[randomIndex];
		roadIdsCurrent[2]	=	nextRoadId;
		roadIdsForRandom.Remove(nextRoadId);
		
		roadInstanceList[nextRoadId].transform.position =	new Vector3(0,0,nextPositionZ);
		roadInstanceList[nextRoadId].SetActive(true);
		
		nextPositionZ	+=	blockSize;
	}
}
