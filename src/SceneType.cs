/*
 * Two scene kinds, taking the default values zero and one.
 */
using UnityEngine;

public enum SceneType
{
    wawajiScene,
    gameMain,
}
