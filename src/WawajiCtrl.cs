/*
 * Runs one round of the claw machine as a chain of flags advanced in FixedUpdate. Start wires the
 * buttons under optionCanvas, adds a BtnCtrl to each direction button and shows the stored gold. A
 * claw press that can pay 1000 gold sets mIsStartClaw. The claw then moves toward smaller local z
 * until 1.85, or until a car touches its trigger, and closes; a one-second timer then sets
 * mIsBackClaw. The claw backs out to z 2.24, returns to the start x and then the start y, lets go
 * of any won car and reopens the controls. IsClawing stays set for the whole round and blocks
 * BtnCtrl and WawajiCamera.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum CarStatus
{
    _lock,
    unLock,
}

public enum BarrierDir
{
    left,
    right,
}

public enum CtrlBtnType
{
    up,
    down,
    left,
    right,
    press,
}

public class WawajiCtrl : MonoBehaviour {

    private float timer;

    private Transform btn_root;
    private Button press_btn;
    private Button left_btn;
    private Button right_btn;
    private Button up_btn;
    private Button down_btn;
    private Button back_btn;
    private Button getGlod_btn;

    //机械爪
    private Transform optionCanvas;
    private Transform mClaw;
    private Transform mClawCildRoot;

    /// <summary>
    /// Round phases: mIsStartClaw is the forward move, mIsBackClaw the back-out, and the two _X and
    /// _Y flags the return to the start point.
    /// </summary>
    public bool mIsStartClaw;
    /// <summary>
    /// One-shot: the next FixedUpdate clears it and starts the timer.
    /// </summary>
    public bool mIsClawing;
    public bool mIsBackClaw;
    public bool mIsBackBronPoint_X;
    private bool mIsBackBronPoint_Y;
    private Vector3 mBackBronPoint;

    private GameObject mMaskImg;
    public WawajiCamera mWawajiCamera;

    public List<BtnCtrl> OptionBtns = new List<BtnCtrl>();

    /// <summary>
    /// Set for the whole round, from the first forward step until the claw is home.
    /// </summary>
    public bool IsClawing;

    private Text mGlodText;

    private GameObject glod_img;
    private GameObject tip;

    public bool isTriggerCar;

    public bool isEmpty = true;

    public string clawCarName;

    public Transform clawCar;

    public Transform clawTrigger;

    /// <summary>
    /// Set once a car has been rolled this round, so later contacts skip GetResult.
    /// </summary>
    public bool isRandom;

    /// <summary>
    /// Set only by a winning GetResult; while it is set, FixedUpdate pins clawCar under the
    /// trigger.
    /// </summary>
    public bool isSucceded;

    public Coroutine Coroutine;

    /// <summary>
    /// Seconds counted by StartCalTime; cleared by car contact and at the end of the back-out.
    /// </summary>
    public float _timer;

    // Use this for initialization
    void Start () {

        mClaw = transform.Find("Cylinder");
        clawTrigger = mClaw.Find("clawTrigger");
        mClawCildRoot = mClaw.Find("Claws");
        optionCanvas = GameObject.Find("optionCanvas").transform;

        tip = optionCanvas.Find("tip").gameObject;
        glod_img = optionCanvas.Find("glod_img").gameObject;

        back_btn = optionCanvas.Find("back_btn").GetComponent<Button>();

        back_btn.onClick.AddListener(OnBackBtnClick);

        getGlod_btn = optionCanvas.Find("getGlod_btn").GetComponent<Button>();
        getGlod_btn.onClick.AddListener(OnGetGlodBtnClick);

        btn_root = optionCanvas.transform.Find("btn_root");

        btn_root.Find("press_btn").GetComponent<Button>().onClick.AddListener(OnClawBtnClick);

        // BtnCtrl reads IsClawing through the arm's parent, which is this object, since Cylinder
        // is its child.
        btn_root.Find("right_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.right, mClaw);
        btn_root.Find("left_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.left, mClaw);
        btn_root.Find("up_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.up, mClaw);
        btn_root.Find("down_btn").gameObject.AddComponent<BtnCtrl>().InitBtn(CtrlBtnType.down, mClaw);

        mMaskImg = optionCanvas.Find("mask_img").gameObject;

        mGlodText = optionCanvas.Find("glod_text").GetComponent<Text>();
        mGlodText.text = PlayerPrefs.GetInt("playerGold").ToString();

        // Child 0 is skipped; every later child is expected to hold a BtnCtrl, otherwise null is
        // added.
        for (int i = 1; i < btn_root.childCount;i++ )
        {
            OptionBtns.Add(btn_root.GetChild(i).GetComponent<BtnCtrl>());
        }

        mBackBronPoint = mClaw.localPosition;
        mWawajiCamera = Camera.main.gameObject.GetComponent<WawajiCamera>();

        // Every second, starting at once, the gold button is shown only while an ad can be played.
        InvokeRepeating("SHowGetGlodBtn", 0, 1);
    }

    private void SHowGetGlodBtn()
    {
        if (Together.TGSDK.CouldShowAd("YOUR_AD_SCENE_ID"))
        {
            getGlod_btn.gameObject.SetActive(true);
        }
        else
        {
            getGlod_btn.gameObject.SetActive(false);
        }
    }

    private void OnBackBtnClick()
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GameStart");
    }

    private void OnGetGlodBtnClick()
    {
        Together.TGSDK.ShowAd("YOUR_AD_SCENE_ID");
    
        Together.TGSDK.AdCloseCallback = (scene, name, award) =>
        {
            // An ad closed before its end earns nothing.
            if (!award)
            {
                return;
            }
            // Current gold is parsed back from the label, which must hold a plain integer. The
            // reward is 80 to 99, because the integer Random.Range excludes its upper bound.
            int plGlod = System.Convert.ToInt32(mGlodText.text);
        
            int getGlod = UnityEngine.Random.Range(80, 100);
            mGlodText.text = (plGlod + getGlod).ToString();
        
            mGlodText.transform.DOShakeScale(1, 1, 10, 90);
            PlayerInfoManager.GetInstance().AddPlayerGold(getGlod);
        };
    }

    private void OnClawBtnClick()
    {
        int glodCount = PlayerPrefs.GetInt("playerGold");
        // A round costs 1000 gold; after the deduction call, the label is read again from the
        // stored value.
        if(glodCount >= 1000)
        {
            transform.GetComponent<AudioSource>().Play();
            //动画
            glod_img.transform.DOPunchScale(Vector3.one * 1.1f,1,10,1);

            mIsStartClaw = true;
            PlayerInfoManager.GetInstance().AddPlayerGold(-1000);

            ForbitOption();
            mGlodText.text = PlayerPrefs.GetInt("playerGold").ToString();
        }
        else
        {
            // Too little gold shows the tip for one second.
            tip.SetActive(true);
            StopAllCoroutines();
            Invoke("HideTip", 1);
        }
    }

    private void HideTip()
    {
        tip.SetActive(false);
    }

    private void ForbitOption()
    {
        mMaskImg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends a round: sets the idle animation, hides the input mask and clears isTriggerCar.
    /// </summary>
    private void RecovertOption()
    {
        IdleClawAnimation();

        mMaskImg.gameObject.SetActive(false);
        isTriggerCar = false;
    }

    void FixedUpdate () {
        
        // Moves 0.01 toward z 1.6 each fixed step. The stop test near the end of FixedUpdate ends
        // the move at 1.85, so starting from z 2.24 it takes about 39 steps.
        if(mIsStartClaw)
        {
            IsClawing = true;

            //Z方向
            mClaw.localPosition = Vector3.MoveTowards(mClaw.localPosition, new Vector3(mClaw.localPosition.x, mClaw.localPosition.y, 1.6f), 0.01f);
        }

        // Set when a car touches the claw; starts the timer that ends the grab.
        if(mIsClawing)
        {

            mIsClawing = false;
            Coroutine = StartCoroutine();
            
        }

        //后退
        if(mIsBackClaw)
        {
            mClaw.localPosition = Vector3.MoveTowards(mClaw.localPosition, new Vector3(mClaw.localPosition.x, mClaw.localPosition.y, 2.24f), 0.01f);
            // From z 2.0 on, a failed grab calls StopClawAnimation on every step.
            if(mClaw.localPosition.z >= 2.0f)
            {
                if(!isSucceded)
                {
                    StopClawAnimation();
                }
                
                // At 2.24 the back-out ends: the camera is told to swing home and the return along
                // x begins.
                if (mClaw.localPosition.z >= 2.24f)
                {
                    mIsBackClaw = false;

                    //相机旋转到原始角度
                    mWawajiCamera.ResetCameraRotate();

                    mIsBackBronPoint_X = true;

                    _timer = 0;
                }
            }         
        }

        if(mIsBackBronPoint_X)
        {
            mClaw.localPosition = Vector3.MoveTowards(mClaw.localPosition, new Vector3(mBackBronPoint.x, mClaw.localPosition.y, 2.24f), 0.01f);
            // Ends as soon as x is at or above the start x, at once if it already is.
            if (mClaw.localPosition.x >= mBackBronPoint.x)
            {
                mIsBackBronPoint_X = false;
                mIsBackBronPoint_Y = true;
            }
        }

        if(mIsBackBronPoint_Y)
        {
            mClaw.localPosition = Vector3.MoveTowards(mClaw.localPosition, new Vector3(mClaw.localPosition.x, mBackBronPoint.y, 2.24f), 0.01f);
            // Ends as soon as y is at or below the start y, at once if it already is.
            if (mClaw.localPosition.y <= mBackBronPoint.y)
            {
                if(isSucceded)
                {
                    // A won car gets a trigger collider and its physics back, so it falls through
                    // solid colliders while still firing trigger events, as WawajiCar's award
                    // check needs.
                    clawCar.GetComponent<BoxCollider>().isTrigger = true;
                    clawCar.GetComponent<Rigidbody>().isKinematic = false;
                    StopClawAnimation();
                    
                }
                // Clears every round flag and reopens the controls.
                mIsBackBronPoint_Y = false;
                IsClawing = false;
                isRandom = false;
                isSucceded = false;
                isEmpty = true;
                RecovertOption();
            }
        }

        // A win holds the car 0.1 below the claw trigger each step; otherwise its physics stays on
        // so it drops.
        if(clawCar != null)
        {
            if(isSucceded)
            {
                clawCar.position = new Vector3(clawTrigger.transform.position.x, clawTrigger.transform.position.y - 0.1f, clawTrigger.transform.position.z);
            }
            else
            {
                clawCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
        }

        // The forward move reached z 1.85 with no car contact. The timer is restarted so only one
        // runs, the claws close and isEmpty is cleared.
        if (mIsStartClaw && mClaw.localPosition.z <= 1.85f)
        {
            if (Coroutine != null)
            {
                StopCoroutine(Coroutine);
                Coroutine = null;
                StartCoroutine();
            }
            else
            {
                StartCoroutine();
            }

            PlayClawAnimation();
            isEmpty = false;
            mIsStartClaw = false;
            isSucceded = false;
        }
    }

    /// <summary>
    /// Overload with no arguments that starts StartCalTime and returns its handle.
    /// </summary>
    public Coroutine StartCoroutine()
    {
        return StartCoroutine(StartCalTime());
    }

    IEnumerator StartCalTime()
    {
        for(;;)
        {
            yield return new WaitForSeconds(1f);
            _timer = _timer + 1;
            // _timer is 0 or more here, so the first tick, one second in, already starts the
            // back-out.
            if(_timer >= 1)
            {
                mIsBackClaw = true;
                yield break;
            }
        }
    }

    /// <summary>
    /// Looks up the car's value in CarGaiLv by its name, using 0 for a name not listed, then draws
    /// 0 to 999. The draw wins when it is at most the value, so a value of 200 wins on 201 of 1000
    /// draws.
    /// </summary>
    public bool GetResult()
    {
        int TotalValue = 1000;
        int liftValue = 0;
        if (clawCarName == "棕色suv")
        {
            liftValue = CarGaiLv.GetInstance().zong_suv_se;
        }
        else if (clawCarName == "橘色皮卡")
        {
            liftValue = CarGaiLv.GetInstance().ju_piKa_se;
        }
        else if (clawCarName == "灰色皮卡")
        {
            liftValue = CarGaiLv.GetInstance().hui_piKa_se;
        }
        else if (clawCarName == "米色大卡车")
        {
            liftValue = CarGaiLv.GetInstance().mi_kaChe_se;
        }
        else if (clawCarName == "紫色SUV")
        {
            liftValue = CarGaiLv.GetInstance().zi_suv_se;
        }
        else if (clawCarName == "红色大卡车")
        {
            liftValue = CarGaiLv.GetInstance().hong_KaChe_se;
        }
        else if (clawCarName == "红色大货车")
        {
            liftValue = CarGaiLv.GetInstance().hong_huoChe_se;
        }
        else if (clawCarName == "红色耀光")
        {
            liftValue = CarGaiLv.GetInstance().hong_yaoGuang_se;
        }
        else if (clawCarName == "绿色SUV")
        {
            liftValue = CarGaiLv.GetInstance().lv_suv_se;
        }
        else if (clawCarName == "绿色大货车")
        {
            liftValue = CarGaiLv.GetInstance().lv_huoChe_se;
        }
        else if (clawCarName == "绿色飓风")
        {
            liftValue = CarGaiLv.GetInstance().lv_juFeng_se;
        }
        else if (clawCarName == "蓝色大货车")
        {
            liftValue = CarGaiLv.GetInstance().lan_huoChe_se;
        }
        else if (clawCarName == "蓝色皮卡")
        {
            liftValue = CarGaiLv.GetInstance().lan_piKa_se;
        }
        else if (clawCarName == "黄色大卡车")
        {
            liftValue = CarGaiLv.GetInstance().huang_kaChe_se;
        }
        else if (clawCarName == "黄色闪电")
        {
            liftValue = CarGaiLv.GetInstance().huang_shanDian_se;
        }

        int baifenbi = UnityEngine.Random.Range(0, TotalValue);
        Debug.LogError(baifenbi);
        if(baifenbi <= liftValue)
        {
            isSucceded = true;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void PlayClawAnimation()
    {
        for(int i = 0;i < mClawCildRoot.childCount;i++)
        {
            mClawCildRoot.GetChild(i).GetComponent<Animator>().SetFloat("ClawSpeed", 1);
            mClawCildRoot.GetChild(i).GetComponent<Animator>().SetBool("playClaw", true);
        }
    }

    /// <summary>
    /// Differs from PlayClawAnimation only in setting ClawSpeed to -1; each child of Claws must
    /// have an Animator.
    /// </summary>
    public void StopClawAnimation()
    {
        for (int i = 0; i < mClawCildRoot.childCount; i++)
        {
            mClawCildRoot.GetChild(i).GetComponent<Animator>().SetFloat("ClawSpeed", -1);
            mClawCildRoot.GetChild(i).GetComponent<Animator>().SetBool("playClaw", true);
        }
    }

    public void IdleClawAnimation()
    {
        for (int i = 0; i < mClawCildRoot.childCount; i++)
        {
            mClawCildRoot.GetChild(i).GetComponent<Animator>().SetFloat("ClawSpeed", 1);
            mClawCildRoot.GetChild(i).GetComponent<Animator>().SetBool("playClaw", false);
        }
    }
}
