using UnityEngine;

public class MapReptScrollCtrl : MonoBehaviour
{

    private Transform mPlayer;
    private GameObject mMap1;
    private GameObject mMap2;
	// Use this for initialization
	void Start () 
    {
	}
}
