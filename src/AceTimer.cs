using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown shown on an Image's fill in scaled time. It shows on StartTimer and hides when it
/// runs out.
/// </summary>
public class AceTimer : MonoBehaviour
{
    public Image fillImage;
    float duration;
    float timeLeft;

    public void StartTimer(float seconds)
    {
        duration = timeLeft = seconds;
        fillImage.fillAmount = 1;
        gameObject.SetActive(true);
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        fillImage.fillAmount = timeLeft / duration;
        if (timeLeft <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
