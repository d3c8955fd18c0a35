/*
 * Makes each prize car react to two triggers. When the claw's trigger touches it, the car starts
 * the grab on the WawajiCtrl two parents up. The first car touched in a round is rolled with
 * GetResult, and a win freezes its physics so WawajiCtrl can carry it. When it reaches the award
 * trigger, the car is stored in PlayerPrefs, the award panel shows a sprite loaded by the car's
 * object name, and the car is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class WawajiCar : MonoBehaviour {

    public string CarName;

    GameObject mAwardPanel;

    // Use this for initialization
    void Start () {
        // Transform.Find reaches awardPanel even while it is inactive; optionCanvas itself must be
        // active.
        mAwardPanel = GameObject.Find("optionCanvas").transform.Find("awardPanel").gameObject;
	}
	
    void OnTriggerEnter(Collider other)
    {
        if(other.name == "getAwardTrigger")
        {
            bool hasUnlockCar = false;
            mAwardPanel.SetActive(true);

            // With nothing stored the string is empty and Split yields one element, so the else
            // branch saves "-" plus the name. Later lists have a leading empty entry and go
            // through the duplicate check.
            string playerCar = PlayerPrefs.GetString("playerCar");
            string[] carName = playerCar.Split('-');
            if(carName.Length > 1)
            {
                for (int i = 0; i < carName.Length; i++)
                {
                    if (carName[i] == transform.name)
                    {
                        hasUnlockCar = true;
                        break;
                    }
                }
                
                if(!hasUnlockCar)
                {
                    playerCar = playerCar + "-" + transform.name;
                    PlayerPrefs.SetString("playerCar", playerCar);
                }
            }
            else
            {
                playerCar = playerCar + "-" + transform.name;
                PlayerPrefs.SetString("playerCar", playerCar);
            }

            GameObject.Find("UiCamera").GetComponent<AudioSource>().Play();
            mAwardPanel.GetComponent<WawajiAwardPanel>().InitAwardPanel(Resources.Load<Sprite>("UI/Car/" + transform.name),transform.name);

            transform.gameObject.SetActive(false);
        }
        else if(other.name == "clawTrigger")
        {
            //抓到玩偶
            WawajiCtrl mWawajiCtrl = other.transform.parent.parent.GetComponent<WawajiCtrl>();
            mWawajiCtrl.isTriggerCar = true;
            if (mWawajiCtrl.isTriggerCar)
            {
                mWawajiCtrl.isTriggerCar = false;
                mWawajiCtrl.mIsStartClaw = true;
                mWawajiCtrl._timer = 0;

                mWawajiCtrl.PlayClawAnimation();
                mWawajiCtrl.mIsStartClaw = false;
                mWawajiCtrl.mIsClawing = true;

                // isRandom lets only the first car touched in a round be rolled; WawajiCtrl clears
                // it when the claw is home.
                if (!mWawajiCtrl.isRandom)
                {
                    mWawajiCtrl.clawCar = transform;
                    mWawajiCtrl.clawCarName = transform.name;
                    mWawajiCtrl.isRandom = true;
                    if(mWawajiCtrl.GetResult())
                    {
                        //让车子跟着机械爪一起移动
                        transform.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    }

                }
            }
        }
    }
}
