/*
 * Lazily created shared record of the current player object, its reset position and the camera's
 * start position, filled by PlayerCtrl.
 */
using UnityEngine;

public class PlayerInfo
{
    static PlayerInfo instance;

    public PlayerInfo() { }
    public static PlayerInfo GetInstance()
    {
        if (instance==null)
        {
            instance = new PlayerInfo();
        }
        return instance;
    }

    public GameObject Player { get; set; }
    public Vector3 PlayerPos { get; set;}

    public Vector3 CameraPos { get; set; }
}
