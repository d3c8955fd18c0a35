/*
 * Starts loading a scene asynchronously from a SceneType: PrizeClawScene for wawajiScene and
 * GameMain for gameMain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingPanel : MonoBehaviour {

    private AsyncOperation async;

    public void InitPanel(SceneType sceneType, bool isReset = false)
    {
        // Any other SceneType leaves async unset.
        if (sceneType == SceneType.wawajiScene)
        {
            async = SceneManager.LoadSceneAsync("PrizeClawScene");
        }
        else if (sceneType == SceneType.gameMain)
        {
            async = SceneManager.LoadSceneAsync("GameMain");
        }
        while (async.isDone)
        {
            async.allowSceneActivation = true;
        }
    }
}
