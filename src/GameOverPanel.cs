/*
 * Runs the game-over screen. PlayerCtrl calls InitPanel after a crash. It resolves the child
 * widgets, copies the final gold and box counts from the HUD labels, and shows the ad button only
 * when Together.TGSDK reports an ad can be shown. Update scrolls a tip label and wraps it around.
 * The buttons reload the main or start scene, and a rewarded ad doubles the shown gold.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour
{
    private Text mTip_text;
    private Button mReBegin_btn;
    private Button mBack_btn;
    private Transform mRoot;
    private Text boxCount_text;
    private Text gold_text;
    private Transform tip_text;
    private Transform mGameMenuPanel;


    private Button ads_btn;
    private LoadingPanel mLoginPanel;

    private void FindComponent()
    {
        mRoot = transform.Find("root");
        mTip_text = mRoot.Find("tip_text").GetComponent<Text>();
        mReBegin_btn = mRoot.Find("reBegin_btn").GetComponent<Button>();
        mBack_btn = mRoot.Find("back_btn").GetComponent<Button>();
        boxCount_text = mRoot.Find("boxCount_text").GetComponent<Text>();
        gold_text = mRoot.Find("gold_text").GetComponent<Text>();
        tip_text =  mRoot.Find("tipBg_img").Find("tip_text");
        mGameMenuPanel = transform.parent.Find("GameMenuPanel");
        ads_btn = mRoot.Find("ads_btn").GetComponent<Button>();
        ads_btn.onClick.AddListener(OnAdsBtnClick);
        mLoginPanel = transform.parent.Find("LoginPanel").GetComponent<LoadingPanel>();

    }

    public void InitPanel()
    {
        FindComponent();
        // Each opening starts the scrolling tip 300 units right of the root's centre.
        tip_text.localPosition = new Vector3(300,0,0);
        mReBegin_btn.onClick.AddListener(ResetGameClick);
        mBack_btn.onClick.AddListener(BackBtnClick);

        // The HUD labels already hold the run's totals as text, so they are copied as they are.
        // PlayerCtrl hides the HUD just before calling this, and its text is still readable.
        gold_text.text = mGameMenuPanel.Find("gold_text").GetComponent<Text>().text;
        boxCount_text.text = mGameMenuPanel.Find("sendPointCount_text").GetComponent<Text>().text;

        if (Together.TGSDK.CouldShowAd("YOUR_TGSDK_AD_SCENE_ID"))
        {
            ads_btn.gameObject.SetActive(true);
        }
        else
        {
            ads_btn.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // The label moves 10 local units left each frame, with no time scaling. Once its x passes
        // -1140, it jumps to +1140 and scrolls in again.
        tip_text.Translate(Vector3.left * 10, Space.Self);
        if(tip_text.GetComponent<RectTransform>().anchoredPosition3D.x < -1140f)
        {
            tip_text.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1140f, 0, 0);
        }
    }

    private void ResetGameClick()
    {
        SceneManager.LoadSceneAsync("GameMain");
    }
    private void BackBtnClick()
    {
        SceneManager.LoadSceneAsync("GameStart");
    }

    private void OnAdsBtnClick()
    {
        Together.TGSDK.ShowAd("YOUR_TGSDK_AD_SCENE_ID");
        Together.TGSDK.AdCloseCallback = (scene, name, award) =>
        {
            // An ad closed before its end earns nothing, and the button stays.
            if (!award)
            {
                return;
            }
            // The shown gold is parsed back to a number. With 240 shown, the label becomes 480 and
            // 240 more is credited to saved gold, because PlayerCtrl already credited the first
            // 240 during the run.
            int t = System.Convert.ToInt32(gold_text.text);
            gold_text.text = (t * 2).ToString();
            gold_text.transform.DOShakeScale(1,1,10,90);
            PlayerInfoManager.GetInstance().AddPlayerGold(t);

            // Hiding the button after a reward allows only one doubling per panel opening.
            ads_btn.gameObject.SetActive(false);
        };
    }
}
