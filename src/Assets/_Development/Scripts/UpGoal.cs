/*
 * Goal trigger: each Player that enters while EnemyLife is positive lowers it by one. It spawns
 * the goal effect at height 5 over the player, removes the player after 2 seconds and plays the
 * goal sound. Once EnemyLife reaches zero, the end clip plays, and Update sets the manager's Clear
 * flag.
 */
using UnityEngine;

public class UpGoal : MonoBehaviour
{
    public GameMnrg _GameMnrg;
    public Sound _Sound;
    public GameObject GoalEffect;
    // Use this for initialization
    void Start()
    {
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
        _Sound = GameObject.Find("Sound").GetComponent<Sound>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_GameMnrg.EnemyLife <= 0)
        {
            _GameMnrg.Clear = true;
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && _GameMnrg.EnemyLife > 0)
        {
            _GameMnrg.EnemyLife--;
            Vector3 EffectPosition = other.transform.position;
            EffectPosition.y = 5;
            Instantiate(GoalEffect, EffectPosition, Quaternion.identity);
            Destroy(other.gameObject, 2);

            _Sound.GoalSound.clip = _Sound.ac_GoalSound;
            _Sound.GoalSound.Play();
        }

        


        // Checked after the decrement, so the entry that takes EnemyLife from 1 to 0 also plays
        // ac_StartAndEnd[2] in the same call.
        if (_GameMnrg.EnemyLife <= 0)
        {

            _Sound.StartAndEnd.clip = _Sound.ac_StartAndEnd[2];
            _Sound.StartAndEnd.Play();


        }
    }
}
