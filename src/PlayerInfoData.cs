/*
 * Empty ScriptableObject type that can be created as an asset from Unity's Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="PlayerInfoData",order =0)]
public class PlayerInfoData : ScriptableObject
{

}
