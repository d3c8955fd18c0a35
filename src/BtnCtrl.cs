/*
 * Moves the claw arm while one of the on-screen direction buttons is held. InitBtn binds a button
 * to a direction and to the arm. A press moves the arm one step at once, and FixedUpdate keeps
 * moving it each physics step until release or leaving the button stops it. Motion also stops when
 * the WawajiCtrl on the arm's parent reports a round in progress. The direction can be swapped at
 * any time through mCtrlBtnType.
 */
using Bravanix;
using UnityEngine;
using UnityEngine.EventSystems;

public enum MoveDirection
{
    nono,
    left,
    right,
    up,
    down,
}

public class BtnCtrl : MonoBehaviour, IPointerUpHandler, IPointerExitHandler, IPointerDownHandler
{
    /// <summary>
    /// Public because WawajiCamera rewrites it as the view turns, so one button can drive a
    /// different axis.
    /// </summary>
    public CtrlBtnType mCtrlBtnType;

    private bool isFirstPress;
    private bool mMove;
    private Transform clawArm;
    private float mWidthRange;
    private float mYRange;
    RuntimePlatform mPlatform;

    enum MousePressStatus
    {
        press,
        unPress,
    }

    public void InitBtn(CtrlBtnType type, Transform arm)
    {
        mCtrlBtnType = type;
        clawArm = arm;
        // Arm limits in local units: x stays within ±0.75 and y within ±0.1.
        mWidthRange = 0.75f;
        mYRange = 0.1f;
        mPlatform = Application.platform;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (mMove)
        {
            // A running claw round cancels the hold, and the player must press again after it
            // ends.
            if(clawArm.parent.GetComponent<WawajiCtrl>().IsClawing)
            {
                mMove = false;
            }
            else
            {
                MoveClaw(mCtrlBtnType, clawArm);
            }
            
        }

    }

    public void MoveClaw(CtrlBtnType type, Transform mArm)
    {
        // The right type moves toward negative local x and the left type toward positive x. With a
        // 0.02 s fixed step one call moves 0.04, so from y 0 the up type goes to 0.04, then 0.08,
        // then 0.12, which is clamped to 0.1.
        switch (type)
        {
            case CtrlBtnType.up:
                // Each direction moves along one axis at 2 units per second and stops at the edge
                // of its range: local y within mYRange, local x within mWidthRange.
                if (mArm.localPosition.y <= mYRange)
                {
                    mArm.localPosition += Vector3.up * 2f * Time.deltaTime;

                    if (mArm.localPosition.y >= mYRange)
                    {
                        mArm.localPosition = new Vector3(mArm.localPosition.x, mYRange, mArm.localPosition.z);
                    }
                }
                break;
            case CtrlBtnType.down:
                if (mArm.localPosition.y >= -mYRange)
                {
                    mArm.localPosition += Vector3.down * 2f * Time.deltaTime;

                    if (mArm.localPosition.y <= -mYRange)
                    {
                        mArm.localPosition = new Vector3(mArm.localPosition.x, -mYRange, mArm.localPosition.z);
                    }
                }
                break;
            case CtrlBtnType.right:
                if (mArm.localPosition.x >= -mWidthRange)
                {
                    mArm.localPosition += Vector3.left * 2f * Time.deltaTime;

                    if (mArm.localPosition.x <= -mWidthRange)
                    {
                        mArm.localPosition = new Vector3(-mWidthRange, mArm.localPosition.y, mArm.localPosition.z);
                    }
                }
                break;
            case CtrlBtnType.left:
                if (mArm.localPosition.x <= mWidthRange)
                {
                    mArm.localPosition += Vector3.right * 2f * Time.deltaTime;

                    if (mArm.localPosition.x >= mWidthRange)
                    {
                        mArm.localPosition = new Vector3(mWidthRange, mArm.localPosition.y, mArm.localPosition.z);
                    }
                }
                break;
        }
    }

    float val;
    public void OnPointerDown(PointerEventData eventData)
    {
        mMove = true;
        isFirstPress = true;
        // Moves one step right away, so a short tap still nudges the arm; here Time.deltaTime is
        // the frame time.
        MoveClaw(mCtrlBtnType, clawArm);
        isFirstPress = false;
        if(val == 0)
        {
            // Drawn once, only while still zero, between 0.45 and 0.75, and written to the error
            // log.
            val = Random.Range(mWidthRange - 0.3f, mWidthRange);
            Debug.LogError(val);
        }       

        GetComponent<AudioSource>().Play();
        transform.localScale = new Vector3(0.856f, 0.856f, 0.856f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Dragging off the button stops motion and the press sound.
        mMove = false;
        GetComponent<AudioSource>().Stop();
        transform.localScale = Vector3.one;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Release stops motion and restores scale but leaves the sound playing.
        mMove = false;
        transform.localScale = Vector3.one;
    }
}
