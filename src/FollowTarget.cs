/*
 * Each LateUpdate, moves this object to the target's position plus a fixed offset.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
	[HideInInspector]
	public	Transform	target;
	
	public	Vector3	offset	=	new Vector3(0, 0, 0);

	void LateUpdate ()
	{
		transform.position = target.position + offset;
	}
}
