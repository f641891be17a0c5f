/*
 * Bobs a sprite each frame from its starting local position, horizontally (dir 0, the default) or
 * vertically (dir 1) across len units. The playMove overload that takes an offset stops the
 * bobbing and tweens the sprite to start plus offset over 0.3 s.
 */
using UnityEngine;

public class NewPlayerArrayAnim : MonoBehaviour {
	
	private UISprite uiSprite;
	private Vector3 originPos, targetPos;
	private int dir; // 0: left	 1: up   -1:none
	private float len = 10;
	
	// Use this for initialization
	void Awake () {
		uiSprite = gameObject.GetComponent<UISprite>();
		if(uiSprite == null) {
			return;
		}
		originPos = gameObject.transform.localPosition;
	}
	
	public void setDirAndLen(int dir0, float len0) {
		dir = dir0;
		len = len0;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		updateAnim();
	}
	
	void updateAnim() {
		
		if(dir == 0) {
			// PingPong runs 0→len→0 at 25 units per second, so x swings between origin+len and
			// origin; with len 10 one full cycle takes 0.8 s.
			float dy = Mathf.PingPong(Time.time * 25f, len);
			targetPos = new Vector3(originPos.x + len - dy, originPos.y,0 );
			gameObject.transform.localPosition = targetPos;
		} else if(dir == 1) {
			float dy = Mathf.PingPong(Time.time * 25f, len);
			targetPos = new Vector3(originPos.x, originPos.y + len - dy, 0);
			gameObject.transform.localPosition = targetPos;
		} else if(dir == -1) {
		}
	}
	
	public void playMove() {
	}
	
	public void playMove(Vector3 offset) {
		dir = -1;
		targetPos = originPos + offset;
		TweenPosition.Begin(gameObject, 0.3f, targetPos);
	}
}
