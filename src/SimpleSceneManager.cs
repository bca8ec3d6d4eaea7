/*
 * Keeps a "Resident" scene loaded and swaps a single additive main scene on top of it. On startup,
 * the "LANGAGE" PlayerPrefs entry picks either the Japanese-to-English or the English-to-Japanese
 * main scene. StartChangeScene unloads the current additive scene, waits until a second has passed
 * since the change began, and then loads the new scene additively. ChangeScene replaces everything
 * with a single-mode load. Instance finds this component on the root objects of the Resident
 * scene.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SimpleSceneManager : MonoBehaviour
{
    /// <summary>
    /// Holds the name of the additive scene on show; it is null while a change is under way.
    /// </summary>
    private string currentSceneName;
    /// <summary>
    /// Counts seconds since the last change began; Update adds frame time so the coroutine can wait
    /// on it.
    /// </summary>
    private float workTime = 0;
    private string newSceneName;

    void Start()
    {
        string main1 = "Main_Japanese_to_EngLish";
        string main2 = "Main_EngLish_to_Japanese";
        var scene = SceneManager.GetActiveScene();
        // "ENGLISH" picks main2. Any other value, including a missing key, stores "JAPANESE" and
        // picks main1.
        if (scene.name == "Resident")
        {
            if (PlayerPrefs.GetString("LANGAGE", "NULL") == "ENGLISH")
            {
                Scene sceneSecond = SceneManager.GetSceneByName(main2);
                currentSceneName = main2;
                // The scene is loaded only if it is not already open.
                if (!sceneSecond.IsValid())
                {
                    SceneManager.LoadScene(main2, LoadSceneMode.Additive);
                }

            }
            else
            {
                PlayerPrefs.SetString("LANGAGE", "JAPANESE");
                // Residentシーンからの起動
                Scene sceneFirst = SceneManager.GetSceneByName(main1);
                currentSceneName = main1;
                if (!sceneFirst.IsValid())
                {
                    SceneManager.LoadScene(main1, LoadSceneMode.Additive);
                }
            }
        }
        else
        {
            // 各シーンを単独起動させ用
            currentSceneName = SceneManager.GetActiveScene().name;
        }
    }

    void Update()
    {
        workTime += Time.deltaTime;
    }

    public void StartChangeScene(string sceneName)
    {
        // A request for the scene already on show is ignored.
        if (currentSceneName != sceneName)
        {
            newSceneName = sceneName;
            StartCoroutine(ChangeSceneCoroutine());
        }
    }
    private IEnumerator ChangeSceneCoroutine()
    {
        // Resets the timer so the one-second wait counts from this change.
        workTime = 0f;

        Debug.Log($"アンロードするシーン : '{currentSceneName}'");
        yield return SceneManager.UnloadSceneAsync(currentSceneName);
        currentSceneName = null;

        // シーンのアンロードが完全に終わっていなと、同時処理が最大許容数となって、
        // 次のシーンのロードが始まらない。
        // なので、1秒間はループしてシーンのアンロードが完全に終わるのを待つ。
        // すごく強引なやり方（^_^）
        while (workTime < 1)
        {
            yield return null;
        }

        Debug.Log($"ロードするシーン : '{newSceneName}'");
        SceneManager.LoadScene(newSceneName, LoadSceneMode.Additive);
        currentSceneName = newSceneName;
    }

    public void ChangeScene(string sceneName)
    {
        if (currentSceneName != sceneName)
        {
            // Single mode closes every loaded scene, Resident included.
            SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
        }
    }

    public static SimpleSceneManager Instance
    {
        get
        {
            // Returns null when no root object of Resident carries this component.
            return SceneManager
                .GetSceneByName("Resident")  // Instanceを作成してアタッチしてるシーンを指定
                .GetRootGameObjects()
                .FirstOrDefault((o) => o.GetComponent<SimpleSceneManager>() != null)
                ?.GetComponent<SimpleSceneManager>();
        }
    }
}
