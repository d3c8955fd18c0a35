/*
 * Moves a barrier every physics step along its own negative up axis in world space. Once its local
 * x reaches 15, it draws a new speed and jumps back to the start position given to InitBarrier, so
 * it keeps looping across the track. InitBarrier must run first; until then the speed is 0.
 */
using UnityEngine;

public class BarrierData
{
    public float Speed { get; set; }
    public Vector3 Size { get; set; }
    public BarrierDir Dir { get; set; }
}

public class Barrier : MonoBehaviour {

    private float mSpeed;
    private BarrierDir mDir;
    private Vector3 mOrginalPos;

    public void InitBarrier(BarrierData data,Vector3 pos)
    {
        transform.localScale = data.Size;
        mSpeed = data.Speed;
        mDir = data.Dir;
        mOrginalPos = pos;
    }
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        Move();
	}

    private void Move()
    {
        if (mDir==BarrierDir.left)
        {
            transform.Translate(-transform.up * Time.fixedDeltaTime * mSpeed, Space.World);
            if (transform.localPosition.x >=15)
            {
                // The offset is drawn from -mSpeed+1 to 1, so the new speed lands between 1 and
                // mSpeed+1. For example, 12 becomes a value from 1 to 13.
                mSpeed += UnityEngine.Random.Range(-mSpeed + 1, 1f);
                transform.localPosition = mOrginalPos;
            }

        }
        else if (mDir==BarrierDir.right)
        {
            transform.Translate(-transform.up * Time.fixedDeltaTime * mSpeed, Space.World);
            if (transform.localPosition.x >=15)
            {
                mSpeed += UnityEngine.Random.Range(-mSpeed + 1, 1f);
                transform.localPosition = mOrginalPos;
            }
        }
    }
}
