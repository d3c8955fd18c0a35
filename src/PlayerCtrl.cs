/*
 * Drives the player's car and its camera. While the primary mouse button is held and the pointer
 * is not on the pause button, FixedUpdate pushes the car along its negative up axis and plays the
 * engine sound, and the camera follows at a fixed offset. Touching a send point plays a sound,
 * shakes the HUD box icon, flies the point away and adds 50–69 gold and one box. Hitting a
 * BarrierRun collider ends the run and opens the game-over panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerCtrl : MonoBehaviour
{
    private Material mMaterial;
    private float mMouseX;
    private float mMouseY;
    private bool mIsMove = true;
    private bool mIsClick;
    private Camera mCamera;
    private float mDistanceZ;
    private float mDistanceX;

    private Vector3 startFingerPos;
    private Vector3 nowFingerPos;
    
    
    private float xMoveDistance;
    private float yMoveDistance;
    private bool startPosFlag = true;
    private float mPlayerSpeed = 5f;

    GameMenuPanel mGameMenuPanel;

    private int mAddGlod;

    private AudioSource mAudioGetSendPointSource;
    private AudioSource mEnginAudio;
    private bool mIsPlayEnginAudio;

    /// <summary>
    /// Each time the car is enabled, it is reset to just above the origin, and it and its position
    /// are published through PlayerInfo.
    /// </summary>
    private void OnEnable()
    {
        transform.position = new Vector3(0, 0.01f, 0);
        PlayerInfo.GetInstance().Player = gameObject;
        PlayerInfo.GetInstance().PlayerPos = transform.position;
    }
    // Start is called before the first frame update
    void Start()
    {
        mCamera = Camera.main;
        // The offsets are measured once from the scene layout. CameraMove keeps these x and z gaps
        // and leaves the camera's height unchanged.
        mDistanceZ = transform.position.z - mCamera.transform.position.z;
        mDistanceX = transform.position.x - mCamera.transform.position.x;

        PlayerInfo.GetInstance().CameraPos = mCamera.transform.position;

        // Audio sources come from scene objects named SceneManager and Map. If either name is
        // missing, Find returns null and Start throws.
        mAudioGetSendPointSource = GameObject.Find("SceneManager").GetComponent<AudioSource>();
        mEnginAudio = GameObject.Find("Map").GetComponent<AudioSource>();

        mGameMenuPanel = GameObject.Find("Canvas").transform.Find("GameMenuPanel").GetComponent<GameMenuPanel>();
        box_img = mGameMenuPanel.transform.Find("box_img").gameObject;
        gameOverObj = GameObject.Find("Canvas").transform.Find("GameOverPanel").gameObject;
    }


    /// <summary>
    /// The speed set here drives both the car's movement and the camera's follow rate.
    /// </summary>
    public void InitPlayer(Player player)
    {
        mMaterial = player.PlayerMaterial;
        mPlayerSpeed = player.Speed;
        gameObject.GetComponent<MeshRenderer>().material = mMaterial;
    }
    private void FixedUpdate()
    {
        PlayerMove();
    }
    private void PlayerMove()
    {
        if (Input.GetMouseButton(0))
        {
            if (mMouseX == 0)
            {
                // The raycast finds the first UI element under the pointer. A press on the pause
                // button does not drive the car, but presses on other UI elements do.
                if (GetOverUI(GameObject.Find("Canvas")) == null || GetOverUI(GameObject.Find("Canvas")).name != "puseBtn")
                {
                    // The flag starts the engine clip once per press instead of restarting it on
                    // every physics step.
                    if (!mIsPlayEnginAudio)
                    {
                        mIsPlayEnginAudio = true;
                        mEnginAudio.Play();
                    }
                     // The car moves in world space along its own negative up axis by speed ×
                     // fixedDeltaTime per step: 5 × 0.02 = 0.1 units with the defaults.
                     transform.Translate(-transform.up * Time.fixedDeltaTime * mPlayerSpeed, Space.World);
                }
                
            }
        }
        // Checked as a state, not as the one-frame release, which a frame without a physics step
        // would miss.
        if (!Input.GetMouseButton(0))
        {
            mEnginAudio.Stop();
            mIsPlayEnginAudio = false;
        }

        CameraMove();
    }


    /// <summary>
    /// Raycasts the pointer position against the canvas's GraphicRaycaster and returns the first
    /// hit in the result list, or null if there is none.
    /// </summary>
    public GameObject GetOverUI(GameObject canvas)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;
        GraphicRaycaster gr = canvas.GetComponent<GraphicRaycaster>();
        List<RaycastResult> list = new List<RaycastResult>();
        gr.Raycast(eventData, list);
        if (list.Count > 0) return list[0].gameObject;
        else return null;
    }

    /// <summary>
    /// The camera moves toward the car's position minus the start offsets, by at most (speed − 0.5)
    /// × fixedDeltaTime per step. At speed 5 that is 0.09 units against the car's 0.1, so the
    /// camera lags slightly.
    /// </summary>
    private void CameraMove()
    {
        Vector3 cameraPos = mCamera.transform.position;
        
        mCamera.transform.position = Vector3.MoveTowards(mCamera.transform.position, 
            new Vector3(transform.position.x - mDistanceX, 
                cameraPos.y, 
                transform.position.z - mDistanceZ), 
            (mPlayerSpeed-0.5f) * Time.fixedDeltaTime);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag.Equals("BarrierRun"))
        {
            mEnginAudio.Stop();
            // Deactivating the car stops its FixedUpdate, so neither the car nor the camera moves
            // after the crash.
            gameObject.SetActive(false);
            mGameMenuPanel.gameObject.SetActive(false);
            gameOverObj.SetActive(true);
            gameOverObj.GetComponent<AudioSource>().Play();
            gameOverObj.GetComponent<GameOverPanel>().InitPanel();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
       
        // Pickups are matched by object name, so each must be named exactly sendPoint.
        if (other.name.Equals("sendPoint"))
        {
            mAudioGetSendPointSource.Play();
            // A new shake starts only when none is playing, so quick pickups don't stack scale
            // shakes on the icon.
            if (tween == null || !tween.IsPlaying())
            {
                tween = box_img.transform.DOShakeScale(1, 1, 10, 90);
            }
            // The point rises 0.3, then slides 2 back along z, over one second, and is hidden when
            // the path completes.
            var startPos = other.transform.position;

            var liftedPos = new Vector3(other.transform.position.x, other.transform.position.y+0.3f, other.transform.position.z);
            var endPos = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z-2f);
            other.transform.DOPath(new Vector3[] { startPos, liftedPos, endPos }, 1).OnComplete(delegate {

            other.gameObject.SetActive(false);
            });
            // The integer range excludes 70, so each pickup gives 50–69 gold.
            mAddGlod = UnityEngine.Random.Range(50, 70);
            RefreshUIInfo(mAddGlod, 1);
        }
    }

    private void RefreshUIInfo(int gold ,int sendPoint)
    {
        // The HUD and saved gold are updated only if the HUD was found. Saved gold grows with each
        // pickup here, so the game-over ad reward adds one more copy of the total.
        if (mGameMenuPanel != null)
        {
            mGameMenuPanel.RefreshInfo(gold, sendPoint);
            PlayerInfoManager.GetInstance().AddPlayerGold(gold);
        }
    }

    GameObject box_img;
    GameObject gameOverObj;
    Tweener tween;
}
