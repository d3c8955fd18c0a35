/*
 * Hands the player's transform from PlayerInfo to the Map on each of the first two children, which
 * then leapfrog each other. Both children need a Map component.
 */
using UnityEngine;

public class MapReptScrollCtrl : MonoBehaviour
{

    private Transform mPlayer;
    private GameObject mMap1;
    private GameObject mMap2;
	// Use this for initialization
	void Start () 
    {
        mPlayer = PlayerInfo.GetInstance().Player.transform;
        mMap1 = transform.GetChild(0).gameObject;
        mMap2 = transform.GetChild(1).gameObject;
        mMap1.GetComponent<Map>().InitMap(mPlayer);
        mMap2.GetComponent<Map>().InitMap(mPlayer);
	}
}
