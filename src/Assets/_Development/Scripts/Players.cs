/*
 * Moves one animal character, shows its walking animation and leaves footprints behind it. Start
 * finds the GameMnrg on the object named "InputControler", lets CharacterSetup set the rigidbody
 * and speed for MyType, and takes the InputControler from that same object. Each frame, Update
 * shrinks the animal while b_InHole is set and regrows it toward full size. It also cycles the
 * sprite cards, removes the animal when the round is cleared or lost, and drops footprints on
 * alternating sides. FixedUpdate writes the rigidbody position directly: a steady forward step on
 * z while Free, plus sideways steering only when the controller's selected type equals MyType.
 */
using UnityEngine;

public class Players : MonoBehaviour
{
    public GameObject[] AnimCard;

    public GameMnrg.AnimalType MyType;
    public InputControler _Inputcontroler;
    public GameMnrg _GameMnrg;
    private Rigidbody MyRigidbody;

    public GameObject FootStep;
    public Vector3 FootSize;
    public Vector3 PreFootPosition;

    public bool IsLeft, IsRight;
    public bool b_InHole;
    public bool Adjusting;
    public bool IsLeftFootStep;

    public float MySpeed;
    public float SpriteTimerMax;
    public float SpriteStandingTime;
    public float SpriteTimer;
    public float FootStepTimer;
    public float FootStepTimerInit;

    public bool Free = true;
    int AnimCount;

    public float FootDoBeOf;

    public float DestroyTime;

    public float DistPos;

    // Use this for initialization
    void Start()
    {
        MyRigidbody = GetComponent<Rigidbody>();

        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
        MyRigidbody = GetComponent<Rigidbody>();
        // The rigidbody and speed are passed by reference, so CharacterSetup can overwrite MySpeed
        // for this type before FixedUpdate first reads it.
        _GameMnrg.CharacterSetup(MyType, ref MyRigidbody, ref MySpeed);
       
        _Inputcontroler = _GameMnrg.gameObject.GetComponent<InputControler>();

        // Footprint spacing is measured from this point, so the first print appears once the
        // animal is DistPos away from where it started.
        PreFootPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        FootStepTimer -= 1 * Time.deltaTime;

        if (b_InHole)
        {
            // InHole runs before the regrow step below, so while in a hole the net shrink is 2 - 1
            // = 1 per second; from scale 1 it passes 0.1 after about 0.9 s.
            InHole();
        }

        SpriteAni();

        // The scale regrows at 1 per second until x reaches 1; on the last frame it can end
        // slightly above 1.
        if (transform.localScale.x < 1)
        {
            Vector3 Scl = transform.localScale;
            Scl += (Vector3.one * Time.deltaTime);
            transform.localScale = Scl;
        }

        if (_GameMnrg.Clear || _GameMnrg.Defeat)
        {
            Destroy(this.gameObject);
        }

        Adjusting = _GameMnrg.b_Adjusting;
        // While the manager's b_Adjusting flag is set, the per-type setup is applied again every
        // frame.
        Adjustment();



        float Dist = (transform.position - PreFootPosition).magnitude;

        // Example: with DistPos 1, a print is dropped each time the animal has travelled more than
        // 1 unit since the last print.
        if(Dist > DistPos)
        {
            Vector3 FootStepPos = transform.position;

            // Prints alternate between +FootDoBeOf and -FootDoBeOf on x, flipping IsLeftFootStep
            // each time, and sit 0.1 above the animal.
            if (IsLeftFootStep)
            {
                FootStepPos.x += FootDoBeOf;
                IsLeftFootStep = false;
                print("//");
            }
            else
            {
                FootStepPos.x -= FootDoBeOf;
                IsLeftFootStep = true;
                print("33");
            }
            FootStepPos.y += 0.1f;

            GameObject Inst = Instantiate(FootStep, 
                FootStepPos, Quaternion.identity);

            PreFootPosition = transform.position;

            Inst.transform.localScale = FootSize;

            // Each print removes itself DestroyTime seconds after it is spawned.
            Destroy(Inst, DestroyTime);
            FootStepTimer = FootStepTimerInit;
        }
    }

    private void FixedUpdate()
    {
        float MagVal;
        // A speed above 5 is cut to 5% (8 becomes 0.4) and one below 0.1 is zeroed, so physics
        // pushes die out quickly while movement comes from the position writes.
        MagVal = MyRigidbody.velocity.magnitude;
        if (MagVal > 5)
        {
            MyRigidbody.velocity *= 0.05f;
        }
        else if (MagVal < 0.1f)
        {
            MyRigidbody.velocity = Vector3.zero;
        }

        Vector3 Position = MyRigidbody.position;
        // Example: MySpeed 20 gives 1 unit/s forward and 3 units/s sideways.
        float AddSpeed = 0.05f * MySpeed;
        float HorSpeed = 0.15f * MySpeed;

        if (Free)
        {
            Position.z += AddSpeed * Time.deltaTime;
        }

        IsLeft = _Inputcontroler.IsLeft;
        IsRight = _Inputcontroler.IsRight;
        // Only animals of the currently selected type steer; if both flags are set, left wins.
        if (MyType == _Inputcontroler.MyType)
        {
            if (IsLeft)
            {

                Position.x -= HorSpeed * Time.deltaTime;
            }
            else if (IsRight)
            {
                Position.x += HorSpeed * Time.deltaTime;
            }
        }

        MyRigidbody.position = Position;
    }

    void Adjustment()
    {
        if(Adjusting)
        {
            _GameMnrg.CharacterSetup(MyType, ref MyRigidbody, ref MySpeed);
        }
    }
    /// <summary>
    /// SpriteTimer counts down through four phases tracked by AnimCount, and at most one phase
    /// advances per frame. Example with SpriteTimerMax 1 and SpriteStandingTime 0.2: card 0 shows
    /// at 0.8, card 1 at 0.5 and card 2 at 0.3. At 0, card 1 shows again and the timer resets.
    /// AnimCard needs at least three entries.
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
        else if(SpriteTimer < SpriteTimerMax / 2 && AnimCount == 1)
        {
            AnimCard[0].SetActive(false);
            AnimCard[1].SetActive(true);
            AnimCount = 2;
        }
        else if(SpriteTimer < SpriteTimerMax / 2 - SpriteStandingTime && AnimCount == 2)
        {
            AnimCard[1].SetActive(false);
            AnimCard[2].SetActive(true);
            AnimCount = 3;
        }
        else if(SpriteTimer < 0 && AnimCount == 3)
        {
            AnimCard[2].SetActive(false);
            AnimCard[1].SetActive(true);
            AnimCount = 0;
            SpriteTimer = SpriteTimerMax;
        }
    }
    void InHole()
    {
        // The animal is destroyed once its x scale falls below 0.1.
        transform.localScale -= (Vector3.one * Time.deltaTime * 2);

        if (transform.localScale.x < 0.1f)
        {
            Destroy(this.gameObject);
        }
    }
}
