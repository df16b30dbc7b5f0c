/*
 * Runs the round loop. It places each stage's objects from StageMng, releases that stage's enemies
 * one by one on timers, and moves the stage up after Clear or down after Defeat once WaitTimer
 * runs out. It also derives UseLR from the energy meter each frame, gives each spawned animal its
 * mass and speed, and repaints the life markers. Other scripts find it on the InputControler
 * object and set Clear and Defeat.
 */
using UnityEngine;

public class GameMnrg : MonoBehaviour
{
    public StageMng _StageMng;
    public bool b_Adjusting;

    /// <summary>
    /// The first four values line up with the indices of Weight, Speed and EnemyPrefab used below.
    /// </summary>
    public enum AnimalType
    {
        Cat = 0,
        Dog,
        Elephant,
        Mouse,
        Null
    }

    /// <summary>
    /// ObjectSpawning maps these values to ObjectPrefab indices, with WingLeft at 2 and WingRight
    /// at 3; Null places nothing.
    /// </summary>
    public enum ObjType
    {
        Null = 0,
        Box,
        Hole,
        WingRight,
        WingLeft,
        WoodenBox,
        Step
    }

    public string[] AnimalTypeLabel;

    [Range(0, 20)]
    public int NowStageId;
    public int EnemyId;
    public int MyLife;
    public int EnemyLife;
    public Renderer[] rend_MyLife;
    public Renderer[] rend_EnemyLife;
    public Material[] mat_Life;
    public float EnemyTimer;
    public float PosX;
    public GameObject[] EnemyPrefab;
    public GameObject[] BG;
    public GameObject[] ObjectPrefab;
    public GameObject[] _Text;

    public float[] Weight = new float[4];
    public float[] Speed = new float[4];

    public float TextTimer;
    public float WaitTimer;
    public float WaitTimeInit;
    /// <summary>
    /// Seconds the move buttons have been held, summed over both buttons; MoveButton resets it at
    /// 2.
    /// </summary>
    public float UseLRTimer;

    public bool UseLR;
    public bool DoInst;
    public bool Clear;
    public bool Defeat;
    public bool WinTextDisplay;

    public bool LooseTextDisplay;

    public Meter _Meter;

    public TextMesh StageText;

    public GameObject Finish;

    private void Awake()
    {
        WaitTimer = WaitTimeInit;
        for (int i = 0; i < Weight.Length; i++)
        {
            Weight[i] = Weight[i];
            Speed[i] = Speed[i];
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        _Meter = GameObject.Find("Meter").GetComponent<Meter>();

        MyLife = 3;
        EnemyLife = 3;
        AnimalTypeLabel = System.Enum.GetNames(typeof(AnimalType));
        _StageMng = gameObject.GetComponent<StageMng>();
        // ObjectSpawning places objects only while DoInst is true and reads _StageMng, so both are
        // set before the first call.
        DoInst = true;
        TextTimer = 1.5f;
        ObjectSpawning();


        Finish.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

                StageText = GameObject.Find("NowStageIDText").GetComponent<TextMesh>();

        StageText.text = NowStageId.ToString();


        // Finish appears once the stage index passes the last StageAnimalId entry.
        if(NowStageId > (_StageMng.StageAnimalId.Length - 1))
        {
            Finish.SetActive(true);
        }


        LifeColorChange();
        Adjustment();

        // Clear is checked first, so if both flags are set only the win is handled this frame.
        if (Clear)
        {
            WinOrDefeat(1, ref Clear, ref WinTextDisplay, _Text[0]);
        }
        else if(Defeat)
        {
            WinOrDefeat(-1, ref Defeat, ref LooseTextDisplay,_Text[1]);
        }

        if (NowStageId < _StageMng.StageObjectId.Length)
        {
            EnemySpawning();
        }


        // The move buttons need at least 0.3 energy. This check runs every frame, so while the
        // meter stays at or above 0.3 it turns UseLR back on after MoveButton clears it.
        if (_Meter.EnergyMeter >= 0.3f)
        {
            UseLR = true;
        }
        else
        {
            UseLR = false;

        }

    }

    void Adjustment()
    {
        if (b_Adjusting)
        {
            for(int i = 0; i < Weight.Length; i++)
            {
                Weight[i] = Weight[i];
                Speed[i] = Speed[i];
            }
        }
    }

    /// <summary>
    /// Writes through the refs into the caller's Rigidbody mass and speed field; for
    /// AnimalType.Null both keep their values.
    /// </summary>
    public void CharacterSetup(AnimalType myType, ref Rigidbody rig, ref float mySpeed)
    {
        if (myType == AnimalType.Cat)
        {
            rig.mass = Weight[0];
            mySpeed = Speed[0];
        }

        else if (myType == AnimalType.Dog)
        {
            rig.mass = Weight[1];
            mySpeed = Speed[1];
        }
        else if (myType == AnimalType.Elephant)
        {
            rig.mass = Weight[2];
            mySpeed = Speed[2];
        }
        else if (myType == AnimalType.Mouse)
        {
            rig.mass = Weight[3];
            mySpeed = Speed[3];
        }
    }

    void EnemySpawning()
    {
        // EnemyId is the index of the next entry to release in the current stage; once it reaches
        // the entry count, spawning stops until WinOrDefeat resets it.
        int contentsLength = _StageMng.StageAnimalId[NowStageId].Contents.Length;


        if (EnemyId < contentsLength)
        {

            EnemyTimer += Time.deltaTime;
            StageMng.StageAnimal contents = _StageMng.StageAnimalId[NowStageId].Contents[EnemyId];

            // Each entry's WaitTime is counted from the previous spawn, since EnemyTimer returns
            // to 0 after each one.
            if (EnemyTimer > contents.WaitTime)
            {
                // An enemy type of Null keeps 0 and spawns the Cat prefab.
                int animalType = 0;

                if (contents.EnemyType == AnimalType.Cat)
                {
                    animalType = 0;
                }
                else if (contents.EnemyType == AnimalType.Dog)
                {
                    animalType = 1;
                }
                else if (contents.EnemyType == AnimalType.Elephant)
                {
                    animalType = 2;
                }
                else if (contents.EnemyType == AnimalType.Mouse)
                {
                    animalType = 3;
                }

                GameObject instance = EnemyPrefab[animalType];

                // Tries up to 30 random x positions at height 1 and z 12, projects each to the
                // screen and casts it back from the camera. The first ray that hits a BG-tagged
                // collider places the enemy at the hit point. If every try misses, the timer keeps
                // running and the search repeats next frame.
                for(int i = 0; i < 30; i++){

                    float X = Random.Range(8, -8);

                    Vector3 nPos = new Vector3(X, 1, 12);

                    Vector3 winPos = Camera.main.WorldToScreenPoint(nPos);

                    Ray ray = Camera.main.ScreenPointToRay(winPos);

                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.CompareTag("BG"))
                        {
                            print(hit.collider.gameObject.name);
                            i = 31;
                            Instantiate(instance, hit.point, Quaternion.identity);
                            EnemyTimer = 0;
                            EnemyId++;



                            break;

                        }


                    }

                }


            }
        }
    }

    void ObjectSpawning()
    {
        if (DoInst)
        {
            // Each call places the full object list for NowStageId, so it runs at start and again
            // at each stage change that stays in range.
            int contentsLength = _StageMng.StageObjectId[NowStageId].Contents.Length;
            for (int j = 0; j < contentsLength; j++)
            {
                StageMng.StageObject[] contentsObj = _StageMng.StageObjectId[NowStageId].Contents;
                int objectPrefab = 0;


                if (contentsObj[j].ObjType == ObjType.Null)
                {
                    objectPrefab = -1;
                }
                else if (contentsObj[j].ObjType == ObjType.Box)
                {
                    objectPrefab = 0;
                }
                else if (contentsObj[j].ObjType == ObjType.Hole)
                {
                    objectPrefab = 1;
                }
                else if (contentsObj[j].ObjType == ObjType.WingLeft)
                {
                    objectPrefab = 2;
                }
                else if (contentsObj[j].ObjType == ObjType.WingRight)
                {
                    objectPrefab = 3;
                }
                else if (contentsObj[j].ObjType == ObjType.WoodenBox)
                {

                    objectPrefab = 4;
                }
                else if (contentsObj[j].ObjType == ObjType.Step)
                {
                    objectPrefab = 5;

                }

                // Null entries (-1) are skipped; Step is placed in a separate branch with a zero
                // Euler rotation.
                if(objectPrefab != -1 && objectPrefab != 5)
                {
                    Instantiate(ObjectPrefab[objectPrefab], contentsObj[j].Pos, Quaternion.identity);
                }
                if (objectPrefab == 5)
                {
                    Instantiate(ObjectPrefab[objectPrefab], contentsObj[j].Pos,Quaternion.Euler(0, 0, 0));
                }

                
            }
        }
    }

    void BGSetting()
    {
        // Adding 3 does not change the remainder, so stage 4 gives 7 % 3 = 1 and shows BG[1]; the
        // three backgrounds repeat every three stages.
        float BGID = NowStageId + 3.0f;
        if (BGID % 3 == 0)
        {
            BG[0].SetActive(true);
            BG[1].SetActive(false);
            BG[2].SetActive(false);
        }
        if(BGID % 3 == 1)
        {
            BG[0].SetActive(false);
            BG[1].SetActive(true);
            BG[2].SetActive(false);
        }
        if (BGID % 3 == 2)
        {
            BG[0].SetActive(false);
            BG[1].SetActive(false);
            BG[2].SetActive(true);
        }

    }

    /// <summary>
    /// Called every frame while a round flag is set. It shows the result text and counts WaitTimer
    /// down, then moves the stage by stageStep, rebuilds the stage and clears the flag through its
    /// ref.
    /// </summary>
    void WinOrDefeat(int stageStep, ref bool isRoundOver,ref bool textDisplay,GameObject _text)
    {
        if (isRoundOver)
        {
            textDisplay = true;
            _text.SetActive(true);
            WaitTimer -= Time.deltaTime;

            if (WaitTimer <= 0)
            {
                // Defeat never takes the stage below 0.
                if (NowStageId != 0 && stageStep == -1)
                {
                    NowStageId += stageStep;

                }
                // Clear adds one only while NowStageId is at most StageAnimalId.Length.
                if (NowStageId <= _StageMng.StageAnimalId.Length  && stageStep == 1)
                {
                    NowStageId += stageStep;

                }

                BGSetting();
                EnemyTimer = 0;
                EnemyId = 0;
                if (NowStageId < _StageMng.StageObjectId.Length )
                {
                    ObjectSpawning();
                }

                // Both sides start the next round with three lives, and WaitTimer is refilled for
                // the next round end.
                MyLife = 3;
                EnemyLife = 3;
                WaitTimer = WaitTimeInit;
                isRoundOver = false;
                _text.SetActive(false);
                _Text[0].SetActive(false);
                _Text[1].SetActive(false);

            }
        }
    }

    /// <summary>
    /// Each life count swaps one marker to mat_Life[2]: index 0 at two lives, index 1 at one and
    /// index 2 at zero. Markers set in earlier frames keep that colour. Full lives repaint all
    /// three markers with mat_Life[0] for the player and mat_Life[1] for the enemy.
    /// </summary>
    void LifeColorChange()
    {
        if (MyLife == 0)
        {
            rend_MyLife[3 - 1].sharedMaterial = mat_Life[2];
        }

        else if (MyLife == 1)
        {
            rend_MyLife[3 - 2].sharedMaterial = mat_Life[2];
        }

        else if (MyLife == 2)
        {
            rend_MyLife[3 - 3].sharedMaterial = mat_Life[2];
        }
        else if (MyLife == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                rend_MyLife[i].sharedMaterial = mat_Life[0];
            }
        }



        if (EnemyLife == 0)
        {
            rend_EnemyLife[3 - 1].sharedMaterial = mat_Life[2];
        }

        else if (EnemyLife == 1)
        {
            rend_EnemyLife[3 - 2].sharedMaterial = mat_Life[2];
        }

        else if (EnemyLife == 2)
        {
            rend_EnemyLife[3 - 3].sharedMaterial = mat_Life[2];
        }
        else if (EnemyLife == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                rend_EnemyLife[i].sharedMaterial = mat_Life[1];
            }
        }

    }


}
