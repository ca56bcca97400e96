/*
 * Drains a UI Image's fill from full to empty over a given number of seconds with a coroutine,
 * reached through a static instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empties an Image's fill over a number of seconds.
/// </summary>
public class ImageFill : MonoBehaviour
{
    public static ImageFill instance = null;

    public Image image;

    void Awake()
    {
        instance = this;
    }

    public void CountDownImages(int seconds)
    {
        StartCoroutine(CountDown(seconds));
    }

    IEnumerator CountDown(int seconds)
    {
        for (float elapsed = 0; elapsed < seconds; elapsed += Time.deltaTime)
        {
            // The drain is linear: with 4 seconds and 1 second elapsed, the fill is 0.75.
            image.fillAmount = 1 - elapsed / seconds;
            yield return null;
        }
        // The loop exits before elapsed reaches seconds, so this pins the end at exactly 0.
        image.fillAmount = 0;
    }
}
