using UnityEngine;

public class Car_Parameter : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Moves the centre of mass one unit below the body origin so the car resists rolling over.
        rigidbody.centerOfMass = new Vector3(0, -1, 0);
	}
	
	// Update is called once per frame
	void Update () {
 	
	}
}
