using UnityEngine;

/// <summary>
/// Empty behaviour with no logic, present only as a scene component.
/// </summary>
public class UI_start : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
