/*
 * Mirrors the camera's image by multiplying its projection by cameraScale, which flips x by
 * default. Culling is inverted while it renders because mirroring reverses triangle winding.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class InvertCamera : MonoBehaviour 
{
	Camera	cameraObj;
	public	Vector3	cameraScale	=	new Vector3(-1,1,1);

	void Start () 
	{
		cameraObj	=	this.GetComponent<Camera>();
	}
	
	void OnPreCull () 
	{
	  	cameraObj.ResetWorldToCameraMatrix();
		cameraObj.ResetProjectionMatrix();
		cameraObj.projectionMatrix = cameraObj.projectionMatrix * Matrix4x4.Scale(cameraScale);
	}

	void OnPreRender () 
	{
		GL.invertCulling = true;
	}

	void OnPostRender () 
	{
		GL.invertCulling = false;
	}
}
