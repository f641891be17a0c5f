using UnityEngine;

public class itemDragFix : MonoBehaviour {

    UIPanel panel;
	// Use this for initialization
	void Start () {
        panel = GetComponent<UIPanel>();
    }
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, moving the clip window against the panel's horizontal position scaled
        // by NuiCamera.ratio so the content stays in view while dragged.
        panel.clipOffset = new Vector2(-transform.localPosition.x * NuiCamera.ratio, 0);
    }
}
