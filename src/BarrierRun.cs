/*
 * Ends the run when an object tagged Player hits this barrier. It stops the engine sound on Map,
 * hides this barrier and the game menu panel, then shows the game over panel, plays its sound and
 * initialises it.
 */
using UnityEngine;

public class BarrierRun : MonoBehaviour {

    private AudioSource mEnginAudio;
    private GameMenuPanel mGameMenuPanel;

    private GameObject gameOverObj;

    // Use this for initialization
    void Start () 
    {
        // All three lookups are by name. Map and Canvas must be active when Start runs, while the
        // panels are found through transform.Find, which also reaches inactive children.
        mEnginAudio = GameObject.Find("Map").GetComponent<AudioSource>();
        mGameMenuPanel = GameObject.Find("Canvas").transform.Find("GameMenuPanel").GetComponent<GameMenuPanel>();
        gameOverObj = GameObject.Find("Canvas").transform.Find("GameOverPanel").gameObject;

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag.Equals("Player"))
        {
            mEnginAudio.Stop();
            gameObject.SetActive(false);
            mGameMenuPanel.gameObject.SetActive(false);
            gameOverObj.SetActive(true);
            gameOverObj.GetComponent<AudioSource>().Play();
            gameOverObj.GetComponent<GameOverPanel>().InitPanel();
        }
    }
}
