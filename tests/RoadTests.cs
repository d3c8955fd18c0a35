/*
 * Builds a small scene in code to check the repeating road and its barriers. The road is two
 * pieces 220 long along z, each with a barrier on either side, plus a player. Build is registered
 * with Host.AddScene and loaded like any scene. The test moves the player by hand, frame by frame,
 * and watches where the pieces and barriers go.
 */
using UnityEngine;
using Xunit;

public class RoadTests
{
    /// <summary>The repeating road along Z: two pieces with barriers on each side, and a player.</summary>
    static void Build()
    {
        // The road's components follow the player through PlayerInfo, so the player is set before
        // they are made.
        PlayerInfo.GetInstance().Player = new GameObject("player");
        Transform road = new GameObject("road", typeof(MapReptScrollCtrl)).transform;
        for (int i = 0; i < 2; i++)
        {
            GameObject piece = new GameObject("piece");
            piece.transform.SetParent(road, false);
            piece.transform.localPosition = new Vector3(0, 0, i * 220);
            foreach (string side in new[] { "left", "right" })
            {
                Transform root = new GameObject(side).transform;
                root.SetParent(piece.transform, false);
                // Turned so that the barrier's -up, the way it drives, is +x.
                Transform barrier = new GameObject("barrier").transform;
                barrier.SetParent(root, false);
                barrier.localRotation = Quaternion.Euler(0, 0, 90);
            }
            piece.AddComponent<Map>();
            piece.AddComponent<MapCtrl>();
        }
    }

    [Fact]
    public void Pieces_JumpTwoLengthsAheadOfThePlayer_AndBarriersReturnToTheirStart()
    {
        Game.Start();
        Host.AddScene("RepeatingRoad", Build);
        Game.Load("RepeatingRoad");
        Transform player = GameObject.Find("player").transform;
        Transform road = GameObject.Find("road").transform;
        // Moves the player from 0 to 225 in steps of 5, one frame each. Once the player is past
        // 220, piece 0 jumps from 0 to 440, two lengths ahead, while piece 1 stays at 220.
        for (int z = 0; z <= 225; z += 5)
        {
            player.localPosition = new Vector3(0, 0, z);
            Host.Frame();
        }
        Assert.Equal(440, road.GetChild(0).localPosition.z);
        Assert.Equal(220, road.GetChild(1).localPosition.z);

        Transform barrier = road.GetChild(1).Find("right/barrier");
        bool returned = false;
        // The barrier moves along +x every frame. A drop in x within 150 frames marks its return,
        // and it must land exactly at zero.
        for (int i = 0; i < 150 && !returned; i++)
        {
            float x = barrier.localPosition.x;
            Host.Frame();
            returned = barrier.localPosition.x < x;
        }
        Assert.True(returned);
        Assert.Equal(Vector3.zero, barrier.localPosition);

        // Turned off and on again, the piece's barriers keep their pace.
        Host.Frame();
        // One frame after the return, x equals one frame's step.
        float step = barrier.localPosition.x;
        road.GetChild(1).gameObject.SetActive(false);
        road.GetChild(1).gameObject.SetActive(true);
        Host.Frame();
        // After the piece is switched off and on, the next frame doubles that x. The barrier
        // neither reset nor changed speed.
        Assert.Equal(step * 2, barrier.localPosition.x, 3);
    }
}
