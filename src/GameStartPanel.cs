using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start screen buttons: play opens GameMain and the claw machine opens PrizeClawScene, both through
/// the loading panel.
/// </summary>
public class GameStartPanel : MonoBehaviour
{
    private Button mBeginBtn;
    private Button mWawajiBtn;
    private LoadingPanel mLoadingPanel;

    void Start()
    {
        FindComponent();
    }

    void FindComponent()
    {
        mBeginBtn = transform.Find("begin_btn").GetComponent<Button>();
        mBeginBtn.onClick.AddListener(OnBeginBtnClick);
        mWawajiBtn = transform.Find("wawaji_btn").GetComponent<Button>();
        mWawajiBtn.onClick.AddListener(OnWawajiBtnClick);
        mLoadingPanel = transform.Find("LoadingPanel").GetComponent<LoadingPanel>();
    }

    void OnBeginBtnClick()
    {
        mLoadingPanel.gameObject.SetActive(true);
        mLoadingPanel.InitPanel(SceneType.gameMain);
    }

    void OnWawajiBtnClick()
    {
        mLoadingPanel.gameObject.SetActive(true);
        mLoadingPanel.InitPanel(SceneType.wawajiScene);
    }
}
