using UnityEngine;

/// <summary>
/// Empty behaviour; the camera is driven elsewhere.
/// </summary>
public class mainCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    void FixedUpdate()
    {
    }
	// Update is called once per frame
	void Update () {
	
	}
}
