/*
 * Holds the scene's audio sources and clips in one component. Other scripts play sounds by
 * assigning one of these clips to a source and calling Play on it; Start and Update do nothing.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public AudioSource BGM;
    public AudioSource Elephant;
    public AudioSource StartAndEnd;
    public AudioSource SetObject;
    public AudioSource Hole;
    public AudioSource GoalSound;
    public AudioClip[] ac_Elephant;
    public AudioClip[] ac_StartAndEnd;
    public AudioClip ac_BGM;
    public AudioClip ac_SetObj;
    public AudioClip ac_Hole;
    public AudioClip ac_GoalSound;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
