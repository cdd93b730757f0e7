/*
 * Recycles a set of scenery transforms. Each time the main camera moves ChangeTrackingDistance
 * further along x, the current transform is shifted DistanceToChange forward and the index moves
 * on, wrapping around the array.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TripleTransformRepeater : MonoBehaviour {

    public float ChangeTrackingDistance;
    public float DistanceToChange;
    public Transform[] transforms;

    Transform TrackingTrans;
    float lastPos;
    int CurrentTransID;
    // Use this for initialization
    void Start ()
    {
        TrackingTrans = Camera.main.transform;
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        if(TrackingTrans.position.x - lastPos > ChangeTrackingDistance)
        {
            transforms[CurrentTransID].Translate(DistanceToChange, 0, 0);
            CurrentTransID++;
            lastPos = TrackingTrans.position.x;
        }

        // The wrap comes right after the increment, so the next frame never indexes past the last
        // element.
        if(CurrentTransID > transforms.Length -  1) 
        {
            CurrentTransID = 0;
        }
	}
}
