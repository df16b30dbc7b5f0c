/*
 * Moves one enemy animal toward negative z, lets the player steer it sideways when its type
 * matches the selected one, and animates it with card frames and footprints.
 * GameMnrg.CharacterSetup supplies its speed and mass at start, and the end of a round or a fall
 * into a hole destroys it. Update handles visuals and removal, and FixedUpdate handles movement.
 */
using UnityEngine;

public class Enemys : MonoBehaviour
{
    public  GameMnrg.AnimalType MyType;
    public GameMnrg _GameMnrg;
    public GameObject[] AnimCard;
    public InputControler _Inputcontroler;
    private Rigidbody MyRigidbody;
    public float MySpeed;
    public float SpriteTimerMax;
    public float SpriteStandingTime;
    public float SpriteTimer;
    public Transform SpriteScale;
    public GameObject FootStep;
    public float FootStepTimer;
    public float FootStepTimerInit;
    public Vector3 PreFootPosition;
    public float DistPos;
    public float FootDoBeOf;
    public Vector3 FootSize;
    public float DestroyTime;
    private int AnimCount;
    public bool IsLeft;
    public bool IsRight;
    public bool Free = true;
    public bool b_InHole;
    public bool IsLeftFootStep;


    // Start is called before the first frame update
    void Start()
    {
        SpriteScale = transform.Find("SpriteScale");
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
        MyRigidbody = this.GetComponent<Rigidbody>();
        // MyRigidbody must be fetched before this call, since CharacterSetup writes the mass into
        // it and the speed into MySpeed.
        _GameMnrg.CharacterSetup(MyType, ref MyRigidbody, ref MySpeed);
        _Inputcontroler = _GameMnrg.gameObject.GetComponent<InputControler>();
    }

    // Update is called once per frame
    void Update()
    {
        FootStepTimer -= 1 * Time.deltaTime;

        if (b_InHole)
        {
            InHole();
        }

        if (_GameMnrg.Defeat || _GameMnrg.Clear)
        {
            Destroy(this.gameObject);
        }

        // An enemy spawned below unit size grows by one per second until its x scale reaches 1.
        Vector3 LocalScale = transform.localScale;
        if (LocalScale.x < 1)
        {
            LocalScale += Vector3.one * Time.deltaTime;
            transform.localScale = LocalScale;
        }

        SpriteAni();


        if (transform.position.y > -1.95f)
        {
            if (transform.position.y < -1.75)
            {
                // Between y -1.95 and -1.75 the sprite scales with height, so y = -1.85 gives 1.1;
                // below -1.95 it resets to 1, and above -1.75 it keeps its last scale.
                float scale = transform.position.y + 2.95f;
                Vector3 localScale = new Vector3(scale, scale, scale);
                SpriteScale.localScale = localScale;
            }
        }
        else
        {
            SpriteScale.localScale = Vector3.one;
        }


        float dist = (transform.position - PreFootPosition).magnitude;

        // A footprint drops each time the enemy has moved more than DistPos since the last one,
        // placed FootDoBeOf to alternating sides in x and raised 0.1 above the enemy.
        if (dist > DistPos)
        {

            Vector3 insPos = transform.position;

            if(IsLeftFootStep == true)
            {
                insPos.x = insPos.x + FootDoBeOf;
                IsLeftFootStep = false;
                print("//");
            }
            else
            {
                insPos.x = insPos.x - FootDoBeOf;
                IsLeftFootStep = true;
                print("33");

            }


            insPos.y = insPos.y + 0.1f;

            GameObject instanceFootstep = Instantiate(FootStep, insPos, Quaternion.identity);

            PreFootPosition = transform.position;

            instanceFootstep.transform.localScale = FootSize;

            Destroy(instanceFootstep, DestroyTime);

            FootStepTimer = FootStepTimerInit;
        }


    }
    private void FixedUpdate()
    {
        Vector3 Pos = MyRigidbody.position;
        // With MySpeed 20 the forward rate is 1 unit per second and the sideways rate is 3;
        // Time.deltaTime inside FixedUpdate gives the fixed step.
        float AddSpeed = -0.05f * MySpeed;
        float HorSpeed = 0.15f * MySpeed;
        IsLeft = _Inputcontroler.IsLeft;
        IsRight = _Inputcontroler.IsRight;


        if (Free)
        {
            Pos.z += AddSpeed * Time.deltaTime;
        }
        // Only enemies of the currently selected type follow the L/R buttons.
        if (MyType == _Inputcontroler.MyType)
        {
            if (IsLeft)
            {
                Pos.x -= HorSpeed * Time.deltaTime;
            }
            else if (IsRight)
            {
                Pos.x += HorSpeed * Time.deltaTime;
            }
        }

        MyRigidbody.position = Pos;
    }

    /// <summary>
    /// Cycles through frames 0, 1, 2 and 1 as SpriteTimer counts down. With SpriteTimerMax 1 and
    /// SpriteStandingTime 0.1, frame 0 shows below 0.9, frame 1 below 0.5, frame 2 below 0.4, and
    /// frame 1 again below 0, where the timer refills.
    /// </summary>
    void SpriteAni()
    {
        SpriteTimer -= 1 * Time.deltaTime;


        if (SpriteTimer < SpriteTimerMax - SpriteStandingTime && AnimCount == 0)
        {

            AnimCard[1].SetActive(false);
            AnimCard[0].SetActive(true);
            AnimCount = 1;

        }
        else if (SpriteTimer < SpriteTimerMax / 2 && AnimCount == 1)
        {

            AnimCard[0].SetActive(false);
            AnimCard[1].SetActive(true);

            AnimCount = 2;
        }
        else if (SpriteTimer < SpriteTimerMax / 2 - SpriteStandingTime && AnimCount == 2)
        {

            AnimCard[1].SetActive(false);
            AnimCard[2].SetActive(true);

            AnimCount = 3;
        }
        else if (SpriteTimer < 0 && AnimCount == 3)
        {

            AnimCard[2].SetActive(false);
            AnimCard[1].SetActive(true);

            AnimCount = 0;
            SpriteTimer = SpriteTimerMax;
        }
    }

    void InHole()
    {
        // Update then regrows any scale under 1 by one per second, so the net shrink is one per
        // second and a unit-size enemy is gone after about 0.9 seconds.
        transform.localScale -= Vector3.one * Time.deltaTime * 2;

        if(transform.localScale.x < 0.1f)
        {
            Destroy(this.gameObject);
        }
    }

 
}
