/*
 * Shows a health advice image briefly: Start launches a coroutine that waits three seconds and
 * then destroys this whole game object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthGameAdvice : MonoBehaviour 
{
    public Image healthAdviceImage;
    void Start()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);
    }

    void Update()
    {
    }
}
