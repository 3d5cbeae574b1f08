/*
 * After time seconds from each enable, deactivates the object if OnlyDeactivate is set, otherwise
 * destroys it.
 */
using UnityEngine;
using System.Collections;

public class DestroyEffect : MonoBehaviour 
{
	public	float	time;
	public	bool	OnlyDeactivate;
	
	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
	
		while(true) 
		{
			yield return new WaitForSeconds (time);
			if(OnlyDeactivate)
			{
				gameObject.SetActive(false);
			}
			else
			{
				Destroy(gameObject);
			}
			break;
		}
	}
}
