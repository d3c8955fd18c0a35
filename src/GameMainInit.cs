/*
 * Spawns the player's car when the scene wakes. It uses the car chosen in GameSceneManager, or a
 * default name when none is set, loads that prefab from Resources, and places it at the origin
 * with fixed scale and rotation. It also ensures the car has a PlayerCtrl.
 */
using UnityEngine;

public class GameMainInit : MonoBehaviour {

    private string mCarName;
    private GameObject mCar;
    
    private void Awake()
    {
        if (string.IsNullOrEmpty(GameSceneManager.GetInstance().SelectCar))
        {
            mCarName = "红色耀光";
        }
        else
        {
            mCarName = GameSceneManager.GetInstance().SelectCar;
        }
        // If no prefab exists at this path, Resources.Load returns null and Instantiate throws.
        mCar = GameObject.Instantiate(Resources.Load("Prefab/Car/PlayerCar/" + mCarName) as GameObject);
        mCar.name = mCarName;
        mCar.transform.localScale = Vector3.one * 0.2f;
        mCar.transform.localRotation = Quaternion.Euler(-90, 0, 90);
        mCar.transform.localPosition = Vector3.zero;
        if (mCar.GetComponent<PlayerCtrl>() == null)
        {
            mCar.AddComponent<PlayerCtrl>();
        }
    }
}
