/*
 * Records a transform's starting position and rotation so that Init can put the object back.
 */
using UnityEngine;

public class HintMapControl : MonoBehaviour 
{
	private Quaternion orgRotation;

	private Vector3 orgPosition;

	void Awake()
	{
		GetOrgData ();
	}

	public void Init()
	{
		transform.position = orgPosition;
		transform.rotation = orgRotation;
	}
	public void GetOrgData()
	{

		orgRotation = transform.rotation;
		orgPosition = transform.position;
	}
		
		
}
