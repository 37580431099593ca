using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// On FadeCanvas: fades the screen out, then loads the scene.
/// </summary>
public class FadeInOut : MonoBehaviour
{
    public float fadePeriod = 0.3f;

    public void SwitchScene(string sceneName)
    {
        StartCoroutine(Fade(sceneName));
    }

    private IEnumerator Fade(string sceneName)
    {
        yield return new WaitForSeconds(fadePeriod);
        SceneManager.LoadScene(sceneName);
    }
}
