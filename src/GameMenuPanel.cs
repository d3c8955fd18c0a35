/*
 * Runs the in-game HUD: Start finds the widgets by name, wires both pause buttons and zeroes the
 * gold and send-point totals. RefreshInfo adds deltas to those totals and rewrites both labels.
 * The pause handlers show or hide the pause panel and stop or restore game time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenuPanel : MonoBehaviour
{
    private Text mGoldText;
    private Button mPuseBtn;
    private Text mSendPointCounTip_text;
    private Text mSendPointCount_text;
    private Transform mPusePanel;
    private Button mPusePanelPuseBtn;
    private int mGold;
    private int mSendPointCount;
    // Start is called before the first frame update
    void Start()
    {

        mPusePanel = transform.Find("pusePanel");

        // The pause panel must be found first, because its button is looked up under it.
        mPusePanelPuseBtn = mPusePanel.Find("pusePanel_puseBtn").GetComponent<Button>();
        mPusePanelPuseBtn.onClick.AddListener(OnPusePanelBtnClick);
        mPuseBtn = transform.Find("puseBtn").GetComponent<Button>();
        mPuseBtn.onClick.AddListener(OnPuseBtnClick);

        mGoldText = transform.Find("gold_text").GetComponent<Text>();
        mSendPointCount_text = transform.Find("sendPointCount_text").GetComponent<Text>();

        mGold = 0;
        mSendPointCount = 0;
        mGoldText.text = mGold.ToString();
        mSendPointCount_text.text = mSendPointCount.ToString();
    }

    private void OnPuseBtnClick()
    {
        mPusePanel.gameObject.SetActive(true);
        // A time scale of 0 stops FixedUpdate, where PlayerCtrl moves the car, until the pause
        // panel's button sets it back to 1.
        Time.timeScale = 0;
    }

    private void OnPusePanelBtnClick()
    {
        mPusePanel.gameObject.SetActive(false);
        Time.timeScale = 1;
    }


    public void RefreshInfo(int gold, int sendPoint)
    {
        // Values are added, not assigned: 60 gold on a total of 120 shows 180.
        mGold += gold;
        mGoldText.text = mGold.ToString();
        mSendPointCount += sendPoint;
        mSendPointCount_text.text = mSendPointCount.ToString();
    }
}
