/*
 * Prepares a level for play. Awake snapshots the hint transforms. Init resets the rectangle and
 * the shared car, parents the car to this level at the CarPos child's position, restores the
 * hints, registers each coin child, and shows the tutorial objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelControl : MonoBehaviour 
{
	public GameObject carPos;

	public RecControl rectangle;

	public GameObject[] arrObjectTutorial;
	public int level;

	public SpriteRenderer des;

	public List<HintMapControl> lstHint;
	private List<CoinControl> lstCoin;
	private CoinControl mCoinControl;
	// Use this for initialization
	void Awake () 
	{
		for(int i = 0;i < lstHint.Count;i++)
		{
			lstHint[i].GetOrgData();
		}
		lstCoin = new List<CoinControl> ();

	}
	
	public void Init()
	{
		// The list is cleared so a repeated Init does not register coins twice.
		lstCoin.Clear ();
		// The children are found by the names "Des" and "CarPos"; if either is absent, Init
		// throws.
		des = transform.FindChild ("Des").GetComponent<SpriteRenderer> ();
		des.color = Color.white;
		carPos = transform.FindChild ("CarPos").gameObject;
		rectangle.Reset ();
		GameManager.Instance.car.Reset ();
		GameManager.Instance.car.transform.SetParent (transform);
		// The car is parented first, so this local position is in the level's space.
		GameManager.Instance.car.transform.localPosition = carPos.transform.localPosition;

		for(int i = 0;i < lstHint.Count;i++)
		{
			lstHint[i].Init();
		}

		for(int i = 0;i < transform.childCount;i++)
		{
			mCoinControl = transform.GetChild(i).GetComponent<CoinControl>();
			if(mCoinControl != null)
			{
				lstCoin.Add(mCoinControl);
				// The count is read after Add, so coins are numbered from 1 in child order;
				// reordering children changes their saved keys.
				mCoinControl.Init(lstCoin.Count,level);
			}
		}
		SetActiveTutor (true);
		gameObject.SetActive (true);
	}
	/// <summary>
	/// tutorial
	/// </summary>
	public void SetActiveTutor (bool isActive)
	{
		for(int i = 0; i < arrObjectTutorial.Length;i++)
		{
			arrObjectTutorial [i].SetActive (isActive);
		}	
	}
}
