/*
 * Title screen: the first click or touch plays the start clip, then the script waits and loads the
 * scene named by InGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    public Sound _Sound;
    public string InGame;

    public float Timer;

    public bool GoToGame;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        int touches = Input.touchCount;
        if (!GoToGame)
        {
            if (Input.GetMouseButtonDown(0) || touches != 0)
            {
                _Sound.StartAndEnd.clip = _Sound.ac_StartAndEnd[0];
                _Sound.StartAndEnd.Play();

                // The wait in seconds equals the number of clips in ac_StartAndEnd, not a clip's
                // length; with three clips, the scene loads about 3 seconds after the tap.
                Timer = _Sound.ac_StartAndEnd.Length;
                GoToGame = true;
            }
        }

        if (GoToGame)
        {
            Timer -= 1 * Time.deltaTime;
            if (Timer <= 0)
            {
                SceneManager.LoadScene(InGame);
            }
        }
    }
}
