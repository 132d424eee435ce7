/*
 * Times how long the rectangle stays inside the destination trigger. While it is inside, each full
 * second updates the UI and plays a sound, and after four seconds the game is won. Leaving the
 * trigger resets the count and the tint. Reset returns the parent body to orgPosRectangle and
 * clears the timer.
 */
using UnityEngine;

public class RecControl : MonoBehaviour 
{
	private bool mIsColDes;
	private int mTime;
	private float mTimeCount;
	public Transform orgPosRectangle;
	// Use this for initialization
	void Start () 
	{
		gameObject.tag = GameConfig.TagRectangle;
	}
	public void Reset()
	{
		transform.parent.position = orgPosRectangle.transform.position;
		transform.parent.rotation = orgPosRectangle.transform.rotation;
		// Velocity is cleared so the restored body does not keep its earlier motion.
		transform.parent.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
		mIsColDes = false;
		mTime = 0;
		mTimeCount = 0;
	}

	void Update()
	{
		if(mIsColDes)
		{
			if(GameManager.Instance.gameState != GameState.Win)
			{
			mTimeCount += Time.deltaTime;
				if(mTimeCount >= 1f)
				{
					mTime ++;
					mTimeCount = 0f;
					UIManager.Instance.SetTime(mTime);
					SoundManager.Instance.PlaySfx(SoundType.CountDown);
					
				}
					// mTime reaches 4 after four full seconds inside; Win is called only while the
					// state is not already Win.
					if(mTime >= 4)
					{
					if(GameManager.Instance.gameState != GameState.Win)
					{
						GameManager.Instance.Win();
					}
					}
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer == GameConfig.LayerDes)
		{
			// An entry while the timer is already running is ignored, so the count is not
			// restarted.
			if(mIsColDes)
			{
				return;
			}
			other.gameObject.GetComponent<SpriteRenderer>().color = Color.green;
			mIsColDes = true;
			mTime = 0;
			mTimeCount = 0;
			UIManager.Instance.SetTime(mTime);
		}
			
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.layer == GameConfig.LayerDes)
		{
			
			// An exit without a matching entry is ignored.
			if(!mIsColDes)
			{
				return;
			}
			other.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
			mIsColDes = false;
			mTime = 0;
			mTimeCount = 0;
			UIManager.Instance.SetTime(mTime);
		}
	}

}
