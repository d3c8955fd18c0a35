using UnityEngine;
/// <summary>
/// Holds a player's speed and material as plain settable properties.
/// </summary>
public class Player
{
    public float Speed { get; set; }
    public Material PlayerMaterial { get; set; }
}
