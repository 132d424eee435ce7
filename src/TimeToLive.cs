/*
 * Counts time after Init, and when it reaches `time` it despawns to the pool if isChildPool is
 * set, then runs the callback or deactivates the object.
 */
using UnityEngine;
using PathologicalGames;

public class TimeToLive : MonoBehaviour 
{

	public float time;

	//extra params
	public bool isChildPool;

	private float mTime;

	private TimeToLive.FadeInCallBack callBack;
	
	void Update () 
	{
		mTime += Time.deltaTime;
		if(mTime >= time)
		{
			// Because the timer restarts, a callback that leaves the object active fires again
			// after another period.
			mTime = 0;
			
			if(isChildPool)
			{
				PoolManager.Pools[GameConfig.TextPool].Despawn(transform);
			}
			if(callBack != null)
			{
				callBack();
			}else
			{
				gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// extend function
	/// </summary>
	public delegate void FadeInCallBack();
		
	public void Init( TimeToLive.FadeInCallBack callBack = null  )
	{
		mTime = 0;
		this.callBack = callBack;
		gameObject.SetActive(true);
	}
	
}
