/*
 * Same recycling road as RoadGenerator: three pooled instances are active at once, and passing the
 * middle block's far half moves the rear one to the pool and places a random unused one ahead.
 * Here the block length comes from the first prefab's BoxCollider depth instead of being fixed,
 * and there is no off-road game-over check.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadGeneratorTitle : MonoBehaviour
{
	private	Transform	player;
	public	GameObject[]	roadPrefabs;
	private	List<GameObject>	roadInstanceList	=	new List<GameObject>();
	
	private List<int>	roadIdsOriginal	=	new List<int>();
	private	List<int>	roadIdsForRandom	=	new List<int>();
	private	int[]	roadIdsCurrent	=	new int[3];
	private	int		numRoadsActive	=	3;
	
	private	float	blockSize;
	private	float	halfSize;
	private	bool	roadMoved;
	private	float	nextPositionZ;
	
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
		// At least three prefabs are needed, or the placement loop indexes an empty pool.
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
		// The instance is active while its bounds are read because a collider on an inactive
		// object reports empty bounds; every block is spaced by this one length, e.g. 250 places
		// blocks at -250, 0 and 250.
		blockSize	=	firstRoad.GetComponent<BoxCollider>().bounds.size.z;
		nextPositionZ	=	blockSize*(-1);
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
		if(player.transform.position.z >= roadInstanceList[roadIdsCurrent[1]].transform.position.z + halfSize && !roadMoved)
		{
			roadMoved	=	true;
			SetNextRoad();
			
			roadMoved	=	false;
		}
	}
	
	void SetNextRoad()
	{
		// The rear id goes back to the pool before the draw, so it can be picked again straight
		// away.
		int previousRoadId	=	roadIdsCurrent[0];
		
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
