/*
 * One page of level buttons that numbers its buttons and scales itself by how far its parent sits
 * from the centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelContain : MonoBehaviour
{
	public RectTransform rect;

	public List<BtnLevel> lstBtnLevel;

	private float mPercent;

	private Vector3 mScale;

	public void Init(int index)
	{
		for (int i = 0; i < lstBtnLevel.Count; ++i) {
			
			// Levels run in blocks of nine per page, so page 1, button 0 gets level 10.
			lstBtnLevel [i].Init (index * 9 + i + 1);
		}
	}

	private void UpdateScale()
	{
		if(transform.parent.position.x >= GameConfig.sizeContainPanel || transform.parent.position.x <= -GameConfig.sizeContainPanel)
		{
			mPercent = 0;
		}
		else
		{
			// Inside the range this equals (size − |x|) / size: 1 at x = 0, 0.5 halfway to size,
			// and 0 at the edge.
			mPercent = Mathf.Abs((Mathf.Abs(transform.parent.position.x)-GameConfig.sizeContainPanel)/GameConfig.sizeContainPanel);
		}

		mScale = Vector3.one * mPercent;

		transform.localScale = Vector3.Lerp (transform.localScale, mScale, 0.8f);
	}

	void Update()
	{
		UpdateScale ();
	}
}
