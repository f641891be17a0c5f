/*
 * Makes a UISprite pop: playScaleFrame sets it to twice the size read in Awake, and each frame
 * updateAnim shrinks it linearly back to that size over flagTime seconds, then holds it there.
 */
using UnityEngine;

public class NewPlayerGuideAnim : MonoBehaviour {
	
	private float time = 0f;
	private bool isPlaying = false;
	
	private int originScaleX;
	private int originScaleY;
	private int bigScaleX;
	private int bigScaleY;
	
	private UISprite uiSprite;
	
	public float flagTime = 0.5f;
	
	// Use this for initialization
	void Awake () {
		uiSprite = gameObject.GetComponent<UISprite>();
		if(uiSprite == null) {
			return;
		}
		originScaleX = uiSprite.width;
		originScaleY = uiSprite.height;
		bigScaleX = originScaleX * 2;
		bigScaleY = originScaleY * 2;
		
		
		Debug.Log("originScaleX: " + originScaleX);
		Debug.Log("originScaleX: " + bigScaleX);
	}
	
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		updateAnim();
	}
	
	void updateAnim() {
		if(isPlaying) {
			if(time < flagTime) {
				
				// Scale runs from 2 down to 1; with flagTime 0.5 and time 0.25 the scale is 1.5,
				// so a sprite 100 wide is drawn 150 wide.
				float scale = 2.0f - time / flagTime;
				uiSprite.SetDimensions(Mathf.FloorToInt(originScaleX * scale), Mathf.FloorToInt(originScaleY * scale));
				time += Time.deltaTime;
				
			} else {
				uiSprite.SetDimensions(originScaleX, originScaleY);
			}
		}
	}
	
	/// <summary>
	/// A call made partway through the shrink starts again from double size.
	/// </summary>
	public void playScaleFrame() {
		uiSprite = gameObject.GetComponent<UISprite>();
		if(uiSprite == null) {
			return;
		}
		
		

		Debug.Log("bigScaleX: " + bigScaleX);
		Debug.Log("bigScaleY: " + bigScaleY);
		
		uiSprite.SetDimensions(bigScaleX, bigScaleY);
		
		time = 0f;
		isPlaying = true;
	}
}
