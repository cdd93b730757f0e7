/*
 * Loads a scene asynchronously and shows its progress. OnEnable starts the loadLevel coroutine,
 * which picks the target from currentType: the next build index, a scene name read from
 * PlayerPrefs under the key held in value, or value itself. Update then maps the operation's
 * progress onto the fill image and the percent text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScript : Ace
{
    public enum loadingType { NextLevel, LoadFromStringValue, LoadFromPlayerPrefence }

    public Image progressBallImage;
    public loadingType currentType;
    public Text loadinTextCount;
    public string value = "GamePlay";
    AsyncOperation async;
    float startingVolume;

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine("loadLevel");
        loadinTextCount.text = "1%";
        progressBallImage.fillAmount = 0;

    }

    void Update()
    {
        if (async == null) { return; }

        if (progressBallImage != null) 
        {
            // Scene loading progress reaches 0.9 before the activation step, so 0 to 0.9 is
            // remapped to a full 0 to 1 fill; a progress of 0.45 fills half the image and shows
            // 50%.
            progressBallImage.fillAmount = Extensions.Remap(async.progress, 0, 0.9f, 0, 1);
        }

        if (loadinTextCount != null) 
        {
            loadinTextCount.text = Mathf.RoundToInt(progressBallImage.fillAmount * 100) + "%";
        }
    }

    IEnumerator loadLevel()
    {
        switch (currentType)
        {
            case loadingType.NextLevel:
                async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
                break;
            case loadingType.LoadFromPlayerPrefence:
                async = Application.LoadLevelAsync(PlayerPrefs.GetString(value, "GamePlay"));
                break;
            case loadingType.LoadFromStringValue:
                async = Application.LoadLevelAsync(value);
                break;
            default:
                break;
        }

        yield return async;
    }
}
