/*
 * Hides the start tip object when its tip_text child, which carries a Button, is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStartTip : MonoBehaviour
{
    public Button mTipButton;
    // Start is called before the first frame update
    void Start()
    {
        FindComponent();
    }

    void FindComponent()
    {
        mTipButton = transform.Find("tip_text").GetComponent<Button>();
        mTipButton.onClick.AddListener(OnTipBtnClick);
    }

    void OnTipBtnClick()
    {
        gameObject.SetActive(false);
    }
}
