/*
 * One of two track segments that leapfrog ahead of the player along z. InitMap must supply the
 * player before Update runs.
 */
using UnityEngine;

public class Map : MonoBehaviour {

    private Transform mPlayer;
    private int mIndex;
    private float mOffest = 220;

    public void InitMap(Transform player)
    {        
        mPlayer = player;
    }
	// Update is called once per frame
	void Update () 
    {
        // For a map at z 0, a player reaching z 220 moves the map to z 440, ahead of the other
        // segment.
        if (mPlayer.localPosition.z>=mOffest+transform.localPosition.z)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + mOffest * 2);
        }
	}
}
