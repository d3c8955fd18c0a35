using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WawajiAwardPanel : MonoBehaviour
{
    GameObject mFlash;

    // Use this for initialization
    void Awake()
    {
        mFlash = transform.Find("flash_img").gameObject;
    }

    /// <summary>
    /// Fills name and image and starts effects each time the panel opens.
    /// </summary>
    public void InitAwardPanel(Sprite sp, string carName)
    {
        transform.Find("name_text").GetComponent<Text>().text = carName;
        transform.Find("hide_img/award_img").GetComponent<Image>().sprite = sp;

        // Spins the flash one full turn every half second, looping forever after a half second
        // delay; the spin of an earlier opening is killed first.
        mFlash.transform.DOKill();
        mFlash.transform.DORotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360).SetLoops(-1).SetDelay(0.5f);
        transform.Find("AwardEffect").GetComponent<ParticleSystem>().Play();

        // The close handler of an earlier award is removed first, so only one sits on the button.
        transform.Find("confirmCarPanel/confirmCarButton").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("confirmCarPanel/confirmCarButton").gameObject.GetComponent<Button>().onClick.AddListener(()=> { transform.gameObject.SetActive(false); });
    }
}
