using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour {

    // Update is called once per frame
    void Update () 
    {
	    if(Input.GetKeyDown(KeyCode.R))
        {
            // Reloads by name, so the active scene must be listed in build settings.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
	}
}
