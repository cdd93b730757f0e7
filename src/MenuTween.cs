using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens the menu named in AceEvents.PlayMenuTween: in, scaling up from nothing, when it is
/// hidden; out, scaling down and then hiding, when it is shown.
/// </summary>
public class MenuTween : MonoBehaviour
{
    public GameObject[] Menus;
    public float duration = 0.25f;

    void OnEnable()
    {
        AceEvents.PlayMenuTween += PlayMenuTween;
    }

    void OnDisable()
    {
        AceEvents.PlayMenuTween -= PlayMenuTween;
    }

    void PlayMenuTween(object obj, System.EventArgs args)
    {
        GameObject menu = System.Array.Find(Menus, m => m.name == obj.ToString());
        if (menu != null)
        {
            StartCoroutine(Tween(menu, !menu.activeSelf));
        }
    }

    IEnumerator Tween(GameObject menu, bool tweenIn)
    {
        menu.SetActive(true);
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            menu.transform.localScale = Vector3.one * (tweenIn ? t / duration : 1 - t / duration);
            yield return null;
        }
        menu.transform.localScale = Vector3.one;
        menu.SetActive(tweenIn);
    }
}
