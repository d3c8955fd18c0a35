/*
 * Sets up the barriers on the track when the object wakes. Every child of the "left" and "right"
 * children gets a Barrier with the matching direction, a random speed, a uniform scale of 10 and
 * its current local position as its reset point. Both children must exist, or Awake throws.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MapCtrl : MonoBehaviour {

    private Transform mLeftRoot;
    private Transform mRightRoot;

    private List<Transform> mLeftList = new List<Transform>();
    private List<Transform> mRightList = new List<Transform>();
    
    // Use this for initialization
    void Awake () 
    {
        mLeftRoot = transform.Find("left");
        mRightRoot = transform.Find("right");
        InitMap();
	}

    private void InitMap()
    {
        // Runs once, from Awake, so each barrier gets one Barrier however often the map is enabled.
        mLeftList.Clear();
        mRightList.Clear();
        for (int i = 0; i < mLeftRoot.childCount; i++)
        {
            BarrierData data = new BarrierData();
            data.Dir = BarrierDir.left;
            // The float overload of Random.Range can return both 10 and 20, so each barrier starts
            // at a speed from 10 to 20.
            data.Speed= UnityEngine.Random.Range(10f, 20f);
            data.Size = Vector3.one * 10;
            // The child's local position at wake time becomes the point it returns to after each
            // pass.
            mLeftRoot.GetChild(i).gameObject.AddComponent<Barrier>().InitBarrier(data,mLeftRoot.GetChild(i).localPosition);
        }
        for (int i = 0; i < mRightRoot.childCount; i++)
        {
            BarrierData data = new BarrierData();
            data.Dir = BarrierDir.right;
            data.Speed = UnityEngine.Random.Range(10f, 20f);
            data.Size = Vector3.one * 10;
            mRightRoot.GetChild(i).gameObject.AddComponent<Barrier>().InitBarrier(data,mRightRoot.GetChild(i).localPosition);
        }
    }
}
