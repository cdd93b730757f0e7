using UnityEngine;

public class smoothRandomNoise : MonoBehaviour {

    public Transform thisTrans;
    public float perlinVal;

	// Use this for initialization
	void Start () 
    {
        thisTrans = transform;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Noise of -1..1 divided by 4 gives a bob of ±0.25 units on local y. X and z are kept.
        perlinVal = Mathf.PerlinNoise(0, Time.timeSinceLevelLoad).Remap(0, 1, -1, 1) / 4;
        thisTrans.localPosition = new Vector3(thisTrans.localPosition.x , perlinVal , thisTrans.localPosition.z);
    }
}
