/*
 * Guards the player's goal line. An enemy entering the trigger costs one of GameMnrg.MyLife,
 * spawns an effect and a sound, and is removed, while player units entering it are just destroyed.
 * Update turns a life count of zero into GameMnrg.Defeat.
 */
using UnityEngine;

public class DownGoal : MonoBehaviour
{

    public int Life;
    public int Mouse;
    public int Elephant;
    public int Dog;
    public int Cat;
    public InputControler _InputControler;
    public GameMnrg _GameMnrg;
    public Sound _Sound;

    public GameObject GoalEffect;

    // Start is called before the first frame update
    void Start()
    {
        Life = 3;
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
        _InputControler = GameObject.Find("InputControler").GetComponent<InputControler>();
        _Sound = GameObject.Find("Sound").GetComponent<Sound>();
    }

    // Update is called once per frame
    void Update()
    {
        if(_GameMnrg.MyLife <= 0)
        {
            _GameMnrg.Defeat = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The MyLife > 0 test keeps life from going below zero; an enemy arriving at zero lives
        // also fails the Player test below and is left in place.
        if (other.gameObject.CompareTag("Enemy")&& _GameMnrg.MyLife > 0)
        {
            _GameMnrg.MyLife--;

            Vector3 FadePos = other.transform.position;
            // The effect appears at the enemy's x and z but at a fixed height of 5.
            FadePos.y = 5f;
            Instantiate(GoalEffect,FadePos, Quaternion.identity);

            Destroy(other.gameObject);

            _Sound.GoalSound.clip = _Sound.ac_GoalSound;
            _Sound.GoalSound.Play();

        }
        else if (other.gameObject.CompareTag("Player"))
        {
            Destroy(other.gameObject);
        }

        
        if (_GameMnrg.MyLife <= 0)
        {
            _Sound.StartAndEnd.clip = _Sound.ac_StartAndEnd[3];
            _Sound.StartAndEnd.Play();
        }
        

    }
}
