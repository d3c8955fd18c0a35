/*
 * Orbits the camera around the claw machine and keeps the four direction buttons in step with the
 * view. Update calls CameraRotate, which turns the camera about the machine's vertical axis. In
 * the Windows editor a horizontal mouse drag drives it; elsewhere a one-finger drag does. The turn
 * stops at a bound on each side, and in three bands of yaw each button's mCtrlBtnType is
 * rewritten. When the claw has backed out, WawajiCtrl calls ResetCameraRotate; Update then swings
 * the camera 5 degrees per frame toward the front and snaps it to the pose saved in Start. No
 * dragging happens during a reset or while WawajiCtrl.IsClawing is set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Direction of the reset swing; normal, the default, makes Update turn nothing.
/// </summary>
public enum ResetCameraDir
{
    normal,
    left,
    right,
}

public class WawajiCamera : MonoBehaviour {

    /// <summary>
    /// Pivot of every orbit; it also carries the WawajiCtrl whose buttons and state are read here.
    /// </summary>
    private Transform mWawaji;

    private float mMouseValue;

    /// <summary>
    /// Mouse path only: set by a press off the UI, cleared by release or by hitting a bound.
    /// </summary>
    private bool mIsRotate;
    private WawajiCtrl mWawajiCtrl;
    private bool mIsReset;
    /// <summary>
    /// Pose saved in Start; each reset ends by snapping back to this rotation and position, which
    /// undoes any overshoot.
    /// </summary>
    private Quaternion mOrginalRotate;
    private Vector3 mOrginalPos;
    /// <summary>
    /// Running sum of drag degrees, including turns later undone at a bound.
    /// </summary>
    private float mTotaleRotateAngle;
    private ResetCameraDir mResetDir;
    private Vector3 mPrePos;
    private Quaternion mPreRotate;

    // Use this for initialization
    void Start () {
        // Start needs an active object named wawaji, since GameObject.Find returns only active
        // objects.
        mWawaji = GameObject.Find("wawaji").transform;

        mWawajiCtrl = mWawaji.GetComponent<WawajiCtrl>();
        mOrginalRotate = transform.localRotation;
        mOrginalPos = transform.localPosition;
    }

    /// <summary>
    /// Only raises the flag; the swing itself runs in Update over later frames.
    /// </summary>
    public void ResetCameraRotate()
    {
        mIsReset = true;
    }

    private void Update()
    {
        // Runs first and returns at once during a reset, so drag and reset never turn the camera
        // in the same frame.
        CameraRotate();

        ////相机回中
        if (mIsReset)
        {
            // Quaternion y has the sign of the yaw, so a yaw left of the front picks left, which
            // turns by positive degrees until y goes above 0. For a pure yaw, y is the sine of
            // half the angle, so -0.5 is about -60 degrees.
            if (transform.localRotation.y < -0.5f)
            {
                mResetDir = ResetCameraDir.left;
            }
            else if(transform.localRotation.y >= -0.5f && transform.localRotation.y <= 0.0f)
            {
                mResetDir = ResetCameraDir.left;
            }
            else if(transform.localRotation.y < 0.3f && transform.localRotation.y > 0.0f)
            {
                mResetDir = ResetCameraDir.right;
            }
            else if(transform.localEulerAngles.y > 0.3f)
            {
                mResetDir = ResetCameraDir.right;
            }
            
            if(mResetDir == ResetCameraDir.left)
            {
                // Turns 5 degrees per rendered frame, so the swing speed follows the frame rate;
                // at 60 fps it turns 300 degrees per second.
                transform.RotateAround(mWawaji.position, Vector3.up, 5);
                // Ends on the frame y crosses 0, by then up to 5 degrees past the front.
                if (transform.localRotation.y > 0f)
                {
                    // The buttons go back to their own directions before the pose snaps to the
                    // start.
                    NormalOption();
                    transform.localRotation = mOrginalRotate;
                    transform.localPosition = mOrginalPos;
                    mIsReset = false;
                }
                
            }
            else if(mResetDir == ResetCameraDir.right)
            {
                // Mirror of the left swing: negative turns until y drops below 0.
                transform.RotateAround(mWawaji.position, Vector3.up, -5);
                if (transform.localRotation.y < 0f)
                {
                    NormalOption();
                    transform.localRotation = mOrginalRotate;
                    transform.localPosition = mOrginalPos;
                    mIsReset = false;
                }
            }
            
        }
    }

    /// <summary>
    /// Matches buttons by GameObject name and gives each its own direction; a button with any other
    /// name is left as it is.
    /// </summary>
    private void NormalOption()
    {
        
        for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++)
        {
            if (mWawajiCtrl.OptionBtns[i].name == "right_btn")
            {
                mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;

            }
            else if (mWawajiCtrl.OptionBtns[i].name == "left_btn")
            {
                mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;

            }
            else if (mWawajiCtrl.OptionBtns[i].name == "up_btn")
            {
                mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;

            }
            else if (mWawajiCtrl.OptionBtns[i].name == "down_btn")
            {
                mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;

            }
        }
    }

    private void CameraRotate()
    {
        if(mIsReset || mWawajiCtrl.IsClawing)
        {
            return;
        }

        // Only the Windows editor uses the mouse; every other platform, other editors included,
        // takes the touch path.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // A press over UI, such as a direction button, does not start an orbit.
            if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                mIsRotate = true;
            }

            if (mIsRotate)
            {
                mMouseValue = Input.GetAxis("Mouse X");
                // The Mouse X axis times 2 gives degrees about world up through the machine; the
                // turn is applied first and checked afterwards.
                transform.RotateAround(mWawaji.position, Vector3.up, mMouseValue * 2);

                mTotaleRotateAngle += mMouseValue * 2;

                mPrePos = transform.localPosition;
                mPreRotate = transform.localRotation;

                // Three yaw bands: below -0.5, from -0.5 up to 0.3, and above. For a pure yaw
                // these edges are about -60 and 35 degrees, and the bounds of ±0.75 are about ±97
                // degrees.
                if (transform.localRotation.y < -0.5f)
                {
                    // Past the bound, the turn just applied is undone and the drag ends, so a new
                    // press is needed to move again.
                    if (transform.localRotation.y < -0.75f)
                    {
                        transform.RotateAround(mWawaji.position, Vector3.up, -mMouseValue * 2);
                        mIsRotate = false;
                        return;
                    }

                    // One side view: each button takes the direction a quarter turn on, right to
                    // up, up to left, left to down and down to right.
                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++)
                    {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;

                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "left_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "up_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "down_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                        }
                    }
                }
                else if(transform.localRotation.y >= -0.5f && transform.localRotation.y < 0.3f)
                {
                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++)
                    {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                            
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "left_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "up_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "down_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                        }
                    }
                }
                else if (transform.localEulerAngles.y > 0.3f)
                {
                    if (transform.localRotation.y > 0.75f)
                    {
                        transform.RotateAround(mWawaji.position, Vector3.up, -mMouseValue * 2);
                        mIsRotate = false;
                        return;
                    }
                    // Other side view: the opposite quarter turn, right to down, down to left,
                    // left to up and up to right.
                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++)
                    {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;

                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "left_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                            
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "up_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "down_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        }
                    }
                }  
            }
            // Release ends the drag; a frame that hit a bound never reaches this, because that
            // frame ends the drag itself.
            if (Input.GetMouseButtonUp(0))
            {
                mIsRotate = false;
            }
        }
        else
        {

            // Touch drag scales pixel delta by 0.3, so a 10-pixel swipe turns the camera 3
            // degrees; there is no press state, any single touch that is not over UI rotates.
            if (Input.touchCount == 1 && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                mMouseValue = Input.GetTouch(0).deltaPosition.x;
                transform.RotateAround(mWawaji.position, Vector3.up, mMouseValue * 0.3f);

                mTotaleRotateAngle += mMouseValue * 0.3f;
                // Same three bands, bounds and button maps as the mouse path.
                if (transform.localRotation.y < -0.5f)
                {
                    //判断边界
                    if (transform.localRotation.y < -0.75f)
                    {
                        // Undoes the turn. There is no drag flag here, so the next frame's motion
                        // is tried again and undone again while it still points past the bound.
                        transform.RotateAround(mWawaji.position, Vector3.up, -mMouseValue * 0.3f);
                        return;
                    }

                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++)
                    {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;

                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "left_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "up_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "down_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                        }
                    }
                }
                else if (transform.localRotation.y >= -0.5f && transform.localRotation.y < 0.3f)
                {
                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++)
                    {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;

                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "left_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "up_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "down_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;
                        }
                    }
                }
                else if (transform.localEulerAngles.y > 0.3f)
                {
                    //判断边界
                    if (transform.localRotation.y > 0.75f)
                    {
                        transform.RotateAround(mWawaji.position, Vector3.up, -mMouseValue * 0.3f);
                        return;
                    }
                    for (int i = 0; i < mWawajiCtrl.OptionBtns.Count; i++)
                    {
                        if (mWawajiCtrl.OptionBtns[i].name == "right_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.down;

                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "left_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.up;

                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "up_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.right;
                        }
                        else if (mWawajiCtrl.OptionBtns[i].name == "down_btn")
                        {
                            mWawajiCtrl.OptionBtns[i].mCtrlBtnType = CtrlBtnType.left;
                        }
                    }
                }
            } 
        }
    }
}
