using UnityEngine;

public class CoinControl : MonoBehaviour 
{
	private float mSpeed = 5.0f;
	private int index;
	private Vector3 mDesPos;
	private bool mIsMove;
	private int level;

	public void Init(int index,int level)
	{
		// The key is TextLevel followed by the level, "_" and the index, e.g. level 3 coin 2 gives
		// "Level3_2", apart from the star key "Level<n>". A nonzero value means the coin was
		// already taken, so it stays hidden.
		if(PlayerPrefs.GetInt(GameConfig.TextLevel + level+"_"+index) == 0 )
		{
			gameObject.SetActive(true);
		}else
		{
			gameObject.SetActive(false);
		}
		this.level = level;
		this.index = index;
	}

	void Start()
	{
		mIsMove = false;
		// The fly target is the top-right screen corner in world space, moved 3 units left.
		mDesPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		mDesPos.x -= 3.0f;
		// Unscaled time keeps the coin animating when the time scale is zero.
		gameObject.GetComponent<Animator> ().updateMode = AnimatorUpdateMode.UnscaledTime;
	}

	void Update()
	{
		if(mIsMove)
		{
			mSpeed = Mathf.Lerp(mSpeed,15.0f,Time.deltaTime * 5);
			transform.position = Vector3.MoveTowards(transform.position,mDesPos,mSpeed * Time.deltaTime);
			// The coin has arrived once it is within 1 unit, and only then are the 10 coins added.
			if(Vector3.Distance(transform.position,mDesPos) <= 1.0f)
			{
				gameObject.SetActive(false);
				GameManager.Instance.effectCollectCoin.SetActive(true);
				GameManager.Instance.AddCoin(10, true);
				GameManager.Instance.coinCollect += 10;
			}
		}
	}
	void Move()
	{
		mIsMove = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag.Equals(GameConfig.TagCar)||other.tag.Equals(GameConfig.TagRectangle))
		{
			Move();
			PlayerPrefs.SetInt(GameConfig.TextLevel + GameManager.Instance.level+"_"+index, 1);
			mSpeed = 3f;
			SoundManager.Instance.PlaySfx(SoundType.GetCoin);
		}
	}
}
