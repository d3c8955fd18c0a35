/*
 * Builds an endless road for the player. Start loads five road prefabs and five traffic-car
 * prefabs, places a short road at the origin and lays ten random segments after it. Each segment
 * comes from a weighted roll: long roads light a coloured send point, and crossroads get moving
 * Barrier cars at named spawn points. InitMap records the fifth segment's position as a trigger
 * and the tenth segment as the next anchor. Update lays another ten segments once the player's x
 * passes that trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class Maps : MonoBehaviour
{
    /// <summary>
    /// Paths are relative to a Resources folder; if a path finds no asset, Resources.Load returns
    /// null.
    /// </summary>
    private string road1Path = "Prefab/Map/Roads/Road short";
    private string road2Path = "Prefab/Map/Roads/Road  centre";
    private string road3Path = "Prefab/Map/Roads/Road long";
    private string road4Path = "Prefab/Map/Roads/Crossroads 2";
    private string road5Path = "Prefab/Map/Roads/Crossroads 3";
    private string barrierCar1Path = "Prefab/Car/BarierCar/计程车";
    private string barrierCar2Path = "Prefab/Car/BarierCar/215公交车";
    private string barrierCar3Path = "Prefab/Car/BarierCar/303公交车";
    private string barrierCar4Path = "Prefab/Car/BarierCar/414公交车";
    private string barrierCar5Path = "Prefab/Car/BarierCar/救护车";
    /// <summary>
    /// Prefab templates loaded once in Start. The CloneMap methods copy them, and the templates
    /// themselves are never placed in the scene.
    /// </summary>
    private GameObject road1Clone;
    private GameObject road2Clone;
    private GameObject road3Clone;
    private GameObject road4Clone;
    private GameObject road5Clone;
    private GameObject carClone;

    private Transform mMapRoot;
    private Transform mPriorTrans;
    /// <summary>
    /// point_a and point_b hold 0–1 rolls for Crossroads 2 segments, and point_aa and point_bb hold
    /// 0–2 rolls for Crossroads 3. Each is overwritten for every segment of that kind.
    /// </summary>
    private int point_a, point_b,point_aa,point_bb;


    private GameDifficultLevel mGameDifficultLevel =GameDifficultLevel.low;

    /// <summary>
    /// Last segment of the latest batch; the next batch is chained on from it.
    /// </summary>
    private Transform mUpdatePos;
    /// <summary>
    /// Position of the fifth segment of the latest batch; Update starts a new batch when the
    /// player's x reaches it.
    /// </summary>
    private Vector3 mKeyPoint;

    private bool mIsUpdateRoad=true;

    private Transform mPlayer;


    List<GameObject> mDestroyObjs = new List<GameObject>();

    private List<string> mBarrierCarPaths = new List<string>();

    /// <summary>
    /// Traffic-car prefabs. Every spawn picks one with Random.Range(0, Count), whose integer upper
    /// bound is excluded, so each index is equally likely.
    /// </summary>
    private List<GameObject> mBarrierCars = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        // The scene must contain an object named Map; every road segment is parented to it.
        mMapRoot = GameObject.Find("Map").transform;

        road1Clone = Resources.Load(road1Path) as GameObject;
        road2Clone = Resources.Load(road2Path) as GameObject;
        road3Clone = Resources.Load(road3Path) as GameObject;
        road4Clone = Resources.Load(road4Path) as GameObject;
        road5Clone = Resources.Load(road5Path) as GameObject;

        GameObject barrierCar1Clone = Resources.Load(barrierCar1Path) as GameObject;
        GameObject barrierCar2Clone = Resources.Load(barrierCar2Path) as GameObject;
        GameObject barrierCar3Clone = Resources.Load(barrierCar3Path) as GameObject;
        GameObject barrierCar4Clone = Resources.Load(barrierCar4Path) as GameObject;
        GameObject barrierCar5Clone = Resources.Load(barrierCar5Path) as GameObject;

        mBarrierCars.Add(barrierCar1Clone);
        mBarrierCars.Add(barrierCar2Clone);
        mBarrierCars.Add(barrierCar3Clone);
        mBarrierCars.Add(barrierCar4Clone);
        mBarrierCars.Add(barrierCar5Clone);


        // The chain always starts with a short road at the map root's origin, and InitMap builds
        // on from it.
        mPriorTrans = CloneMap1().transform;
        mPriorTrans.localPosition = Vector3.zero;
        InitMap(mPriorTrans);

        mPlayer = GameObject.FindWithTag("Player").transform;
    }


    /// <summary>
    /// Appends ten random segments after priorTrans, each placed edge to edge along x from the one
    /// before. It then updates the trigger point and the anchor for the next batch.
    /// </summary>
    private void InitMap(Transform priorTrans)
    {
        Transform NewMap = null;

        for (int i = 0; i < 10; i++)
        {
            // The integer range excludes 100, so num is 0–99. The bands give 11% short roads, 10%
            // centre roads, 20% long roads, 20% Crossroads 2 and 39% Crossroads 3.
            int num = Random.Range(0, 100);
            if (num <= 10)
            {
                NewMap = CloneMap1();
             }
             else if (num > 10 && num <= 20)
             {
                NewMap = CloneMap2();
             }
             else if (num > 20 && num <= 40)
             {
                NewMap = CloneMap3();
                // Every long road gets its send point switched on in a random colour.
                IsSendPoint(NewMap);
             }
             else if (num > 40 && num <= 60)
             {
                NewMap = CloneMap4();
                // point_a picks one of two pairings: left 1 with right 2, or left 2 with right 1.
                // Each Crossroads 2 segment therefore always gets two cars, and they never share a
                // point number.
                point_a = Random.Range(0, 2);
                point_b = Random.Range(0, 2);
                //繁华路段所有包含车辆的点
                if (point_a == 0)
                {
                    // Every spawned car gets a random prefab and is parked at its spawn point. Its
                    // Barrier gets a direction, a speed from the float range 2–4 and size 0.2.
                    GameObject carClone1 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("left_point_1"), carClone1);
                    BarrierData carClone1Data = new BarrierData();
                    carClone1Data.Dir = BarrierDir.left;
                    carClone1Data.Speed = Random.Range(2f, 4f);
                    carClone1Data.Size = Vector3.one * 0.2f;
                    carClone1.AddComponent<Barrier>().InitBarrier(carClone1Data, new Vector3(0,0,0));

                    GameObject carClone2 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("right_point_2"), carClone2);
                    BarrierData carClone2Data = new BarrierData();
                    carClone2Data.Dir = BarrierDir.right;
                    carClone2Data.Speed = Random.Range(2f, 4f);
                    carClone2Data.Size = Vector3.one * 0.2f;
                    carClone2.AddComponent<Barrier>().InitBarrier(carClone2Data , new Vector3(0, 0, 0));
                }
                else
                {
                    GameObject carClone1 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("left_point_2"), carClone1);
                    BarrierData carClone1Data = new BarrierData();
                    carClone1Data.Dir = BarrierDir.left;
                    carClone1Data.Speed = Random.Range(2f, 4f);
                    carClone1Data.Size = Vector3.one * 0.2f;
                    carClone1.AddComponent<Barrier>().InitBarrier(carClone1Data, new Vector3(0, 0, 0));

                    GameObject carClone2 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("right_point_1"), carClone2);
                    BarrierData carClone2Data = new BarrierData();
                    carClone2Data.Dir = BarrierDir.right;
                    carClone2Data.Speed = Random.Range(2f, 4f);
                    carClone2Data.Size = Vector3.one * 0.2f;
                    carClone2.AddComponent<Barrier>().InitBarrier(carClone2Data, new Vector3(0, 0, 0));
                }
            }
             else
             {
                NewMap = CloneMap5();
                // On Crossroads 3, one left car always spawns at point point_aa + 1. A right car
                // spawns at point point_bb + 1 only if that number differs from the left one.
                point_aa = Random.Range(0, 3);
                point_bb = Random.Range(0, 3);
                //繁华路段所有包含车辆的点
                if (point_aa == 0)
                {
                    GameObject carClone1 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("left_point_1"), carClone1);
                    BarrierData carClone1Data = new BarrierData();
                    carClone1Data.Dir = BarrierDir.left;
                    carClone1Data.Speed = Random.Range(2f, 4f);
                    carClone1Data.Size = Vector3.one * 0.2f;
                    carClone1.AddComponent<Barrier>().InitBarrier(carClone1Data, new Vector3(0, 0, 0));
                }
                else if (point_aa == 1)
                {
                    GameObject carClone1 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("left_point_2"), carClone1);
                    BarrierData carClone1Data = new BarrierData();
                    carClone1Data.Dir = BarrierDir.left;
                    carClone1Data.Speed = Random.Range(2f, 4f);
                    carClone1Data.Size = Vector3.one * 0.2f;
                    carClone1.AddComponent<Barrier>().InitBarrier(carClone1Data, new Vector3(0, 0, 0));
                }
                else
                {
                    GameObject carClone1 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("left_point_3"), carClone1);
                    BarrierData carClone1Data = new BarrierData();
                    carClone1Data.Dir = BarrierDir.left;
                    carClone1Data.Speed = Random.Range(2f, 4f);
                    carClone1Data.Size = Vector3.one * 0.2f;
                    carClone1.AddComponent<Barrier>().InitBarrier(carClone1Data, new Vector3(0, 0, 0));
                }

                // Example: aa = 0 and bb = 2 give left 1 and right 3; aa = bb = 1 gives no right
                // car. So one roll in three leaves a single car.
                if (point_bb == 0&&point_aa!=0)
                {
                    GameObject carClone2 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("right_point_1"), carClone2);
                    BarrierData carClone2Data = new BarrierData();
                    carClone2Data.Dir = BarrierDir.right;
                    carClone2Data.Speed = Random.Range(2f, 4f);
                    carClone2Data.Size = Vector3.one * 0.2f;
                    carClone2.AddComponent<Barrier>().InitBarrier(carClone2Data, new Vector3(0, 0, 0));
                }
                else if (point_bb == 1 && point_aa !=1)
                {
                    GameObject carClone2 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("right_point_2"), carClone2);
                    BarrierData carClone2Data = new BarrierData();
                    carClone2Data.Dir = BarrierDir.right;
                    carClone2Data.Speed = Random.Range(2f, 4f);
                    carClone2Data.Size = Vector3.one * 0.2f;
                    carClone2.AddComponent<Barrier>().InitBarrier(carClone2Data, new Vector3(0, 0, 0));
                }
                else if (point_bb == 2 && point_aa != 2)
                {
                    GameObject carClone2 = Instantiate<GameObject>(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(NewMap.transform.Find("right_point_3"), carClone2);
                    BarrierData carClone2Data = new BarrierData();
                    carClone2Data.Dir = BarrierDir.right;
                    carClone2Data.Speed = Random.Range(2f, 4f);
                    carClone2Data.Size = Vector3.one * 0.2f;
                    carClone2.AddComponent<Barrier>().InitBarrier(carClone2Data, new Vector3(0, 0, 0));
                }
            }
              // x = previous x − 0.05 + (previous width + new width) / 2, which places the
              // segments edge to edge with a 0.05 overlap. For example, widths 10 and 20 after x =
              // 0 give 14.95. Mesh bounds match local units because CloneMap sets scale 1 and
              // rotation 0. z copies the first segment's z, which Start set to 0.
              NewMap.localPosition = new Vector3(priorTrans.localPosition.x -0.05f+
                     (priorTrans.GetComponent<MeshFilter>().mesh.bounds.size.x +
                     NewMap.GetComponent<MeshFilter>().mesh.bounds.size.x) / 2, 0, mPriorTrans.transform.localPosition.z);

              // Each new segment becomes the reference that the next one is placed against.
              priorTrans = NewMap;
              // The tenth segment (i = 9) becomes the next anchor. The fifth (i = 4) sets the x
              // the player must reach, so a new batch is laid while five segments of this batch
              // still lie ahead.
              if (i == 9)
              {
                mUpdatePos = priorTrans;
              }
              else if (i == 4)
              {
                mKeyPoint = priorTrans.localPosition;
                mIsUpdateRoad = true;
              }
        }
    }

        #region ///clone Map///    
        /// <summary>
        /// Each CloneMap method instantiates its prefab under the map root with zero local rotation
        /// and unit scale. The caller then sets the position.
        /// </summary>
        private Transform CloneMap1()
        {
            GameObject mMapClone = Instantiate<GameObject>(road1Clone);
            mMapClone.transform.SetParent(mMapRoot);
            mMapClone.transform.localEulerAngles = Vector3.zero;
            mMapClone.transform.localScale = Vector3.one ;
            return mMapClone.transform;
        }

    private Transform CloneMap2()
    {
        GameObject mMapClone = Instantiate<GameObject>(road2Clone);
        mMapClone.transform.SetParent(mMapRoot);
        mMapClone.transform.localEulerAngles = Vector3.zero;
        mMapClone.transform.localScale = Vector3.one;
        return mMapClone.transform;
    }

    private Transform CloneMap3()
    {
        GameObject mMapClone = Instantiate<GameObject>(road3Clone);
        mMapClone.transform.SetParent(mMapRoot);
        mMapClone.transform.localEulerAngles = Vector3.zero;
        mMapClone.transform.localScale = Vector3.one;
        return mMapClone.transform;
    }

    private Transform CloneMap4()
    {
        GameObject mMapClone = Instantiate<GameObject>(road4Clone);
        mMapClone.transform.SetParent(mMapRoot);
        mMapClone.transform.localEulerAngles = Vector3.zero;
        mMapClone.transform.localScale = Vector3.one;
        return mMapClone.transform;
    }

    private Transform CloneMap5()
    {
        GameObject mMapClone = Instantiate<GameObject>(road5Clone);
        mMapClone.transform.SetParent(mMapRoot);
        mMapClone.transform.localEulerAngles = Vector3.zero;
        mMapClone.transform.localScale = Vector3.one;
        return mMapClone.transform;
    }
    /// <summary>
    /// Places a car at the spawn point's origin, rotated −90° about x and 90° about y, at 0.2
    /// scale, the same size given in its BarrierData.
    /// </summary>
    private void CloneCar(Transform parent,GameObject car)
    {
        car.transform.SetParent(parent);
        car.transform.localPosition = Vector3.zero;
        car.transform.localRotation = Quaternion.Euler(-90, 90, 0);
        car.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

    }
    #endregion

    private void Update()
    {
        if (mPlayer != null)
        {
            // After each batch, mKeyPoint moves ten segments further on. The check then fails
            // again until the player reaches the new fifth segment, so one crossing adds one
            // batch.
            if (mPlayer.transform.localPosition.x >= mKeyPoint.x && mIsUpdateRoad)
            {
                InitMap(mUpdatePos);
            }
        }
    }

    /// <summary>
    /// Treats the long road's first child as its send point. Reading .material gives this renderer
    /// its own material copy, so the random colour doesn't change other roads.
    /// </summary>
    private void IsSendPoint(Transform trans)
    {
        GameObject go = trans.GetChild(0).gameObject;
        go.SetActive(true);
        go.GetComponent<MeshRenderer>().material.color= new Color(Random.Range(0f, 1f), Random.Range(0, 1f), Random.Range(0, 1f));
    }
}
