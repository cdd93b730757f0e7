using UnityEngine;

public class Angulartest : Ace {

	// Use this for initialization
	void Start () 
    {
        // Asks for 100 rad/s about -right. Unity clamps this to the body's maxAngularVelocity.
        rigidBody.angularVelocity = -transform.right * 100;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
