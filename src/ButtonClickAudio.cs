/*
 * Plays this object's AudioSource whenever its Button is clicked. Both components must be on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ButtonClickAudio : MonoBehaviour {

    // Use this for initialization
    void Awake () 
    {
        gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {
            gameObject.GetComponent<AudioSource>().Play();
        });
	}
	
}
