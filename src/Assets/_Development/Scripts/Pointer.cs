/*
 * Places ally animals and switches the selected animal type, using the Meter's EnergyMeter as the
 * cost pool. SpawningAnimals takes a collider and a position. It sets CanInst from the collider's
 * tag, and when that allows it, spawns the prefab for InputControler.MyType if enough energy
 * remains. It then charges the cost, narrows the meter bar and plays sounds. Colliders tagged with
 * an animal name change the selected type. MoveMeterSubs drains energy over time, and Update
 * resets the elephant sound sequence once the stage is cleared.
 */
using UnityEngine;

public class Pointer : MonoBehaviour
{
    public InputControler _InputControler;
    public GameObject[] AllySpawning;
    public GameMnrg _GameMnrg;

    public Meter _Meter;

    public bool CanInst;

    public MoveButton _MoveButtonL;
    public MoveButton _MoveButtonR;

    public GameObject[] Animal;

    public Sound _Sound;
    public int ElephantCounter;

    // Use this for initialization
    void Start()
    {
        // The manager and the controller are both taken from the object named "InputControler",
        // and the meter from the object named "Meter".
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
        _InputControler = GameObject.Find("InputControler").GetComponent<InputControler>();
        _Meter = GameObject.Find("Meter").GetComponent<Meter>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_GameMnrg.Clear)
        {
            ElephantCounter = 0;
            _Sound.Elephant.Stop();
        }
    }
    public void SpawningAnimals(Collider other, Vector3 pos)
    {
        // Tags other than these three leave CanInst unchanged.
        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Player"))
        {
            CanInst = false;
        }
        else if(other.gameObject.CompareTag("SpawningArea"))
        {
            CanInst = true;
        }

        if (CanInst)
        {
            // Costs are Cat 4, Dog 2, Mouse 1 and Elephant 7 energy, and the bar's x scale drops
            // by a tenth of the cost; for example, a Cat takes 4 energy and 0.4 of width. MyType
            // holds one value, so at most one animal spawns per call.
            Vector3 Temp = _Meter.transform.localScale;
            if (_InputControler.MyType == GameMnrg.AnimalType.Cat && _Meter.EnergyMeter >= 4)
            {
                Instantiate(AllySpawning[0],
                    pos, Quaternion.identity);
                _Meter.EnergyMeter -= 4;

                Temp.x -= 0.4f;

                _Sound.SetObject.clip = _Sound.ac_SetObj;
                _Sound.SetObject.Play();
            }

            if (_InputControler.MyType == GameMnrg.AnimalType.Dog && _Meter.EnergyMeter >= 2)
            {
                Instantiate(AllySpawning[1],
                    pos, Quaternion.identity);
                _Meter.EnergyMeter -= 2;

                Temp.x -= 0.2f;

                _Sound.SetObject.clip = _Sound.ac_SetObj;
                _Sound.SetObject.Play();
            }

            if (_InputControler.MyType == GameMnrg.AnimalType.Mouse && _Meter.EnergyMeter >= 1)
            {
                Instantiate(AllySpawning[2],
                    pos, Quaternion.identity);
                _Meter.EnergyMeter -= 1;

                Temp.x -= 0.1f;

                _Sound.SetObject.clip = _Sound.ac_SetObj;
                _Sound.SetObject.Play();
            }

            if (_InputControler.MyType == GameMnrg.AnimalType.Elephant && _Meter.EnergyMeter >= 7)
            {
                // Elephant placements are counted, and the clip changes only on the 1st, 3rd and
                // 5th; the other placements replay the current clip, so the 2nd replays
                // ac_Elephant[0].
                ElephantCounter++;
                if (ElephantCounter == 1)
                {
                    _Sound.Elephant.clip = _Sound.ac_Elephant[0];
                }
                else if (ElephantCounter == 3)
                {
                    _Sound.Elephant.clip = _Sound.ac_Elephant[1];
                }
                else if (ElephantCounter == 5)
                {
                    _Sound.Elephant.clip = _Sound.ac_Elephant[2];
                }
                _Sound.Elephant.Play();

                Instantiate(AllySpawning[3],
                    pos, Quaternion.identity);
                _Meter.EnergyMeter -= 7;

                Temp.x -= 0.7f;

                _Sound.SetObject.clip = _Sound.ac_SetObj;
                _Sound.SetObject.Play();
            }

            // The bar scale is written back even when nothing spawned, in which case it is
            // unchanged; CanInst is then cleared, so the next placement needs a fresh SpawningArea
            // hit.
            _Meter.transform.localScale = Temp;
            CanInst = false;
        }


        // The type switch runs after the spawn step, so a new selection applies from the next call
        // onward.
        if (other.gameObject.CompareTag("Dog"))
        {
            _InputControler.MyType = GameMnrg.AnimalType.Dog;
        }
        else if (other.gameObject.CompareTag("Cat"))
        {
            _InputControler.MyType = GameMnrg.AnimalType.Cat;

        }
        else if (other.gameObject.CompareTag("Mouse"))
        {
            _InputControler.MyType = GameMnrg.AnimalType.Mouse;
        }
        else if (other.gameObject.CompareTag("Elephant"))
        {
            _InputControler.MyType = GameMnrg.AnimalType.Elephant;
        }
    }

    /// <summary>
    /// Drains 3 energy and 0.3 bar width per second, the same 10:1 ratio as spawning. It stops once
    /// energy is below 0.1, though the last frame can push it a little lower.
    /// </summary>
    public void MoveMeterSubs()
    {
        Vector3 Temp = _Meter.transform.localScale;
        if (_Meter.EnergyMeter >= 0.1f)
        {
            _Meter.EnergyMeter -= 3 * Time.deltaTime;
            Temp.x -= (0.03f * 10) * Time.deltaTime;
            _Meter.transform.localScale = Temp;
        }
    }
}
