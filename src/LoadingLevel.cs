using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The script of the loading scene (build index 1): it loads the level that
/// BasicCodes.LoadThatLevel stored under "loading".
/// </summary>
public class LoadingLevel : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadSceneAsync(PlayerPrefs.GetInt("loading"));
    }
}
