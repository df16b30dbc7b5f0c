/*
 * Drives one of the two L/R steering buttons. It greys itself out through UnusableButton while
 * GameMnrg.UseLR is false. InputControler calls RayHitButton or RayHitOther on it each frame to
 * set or clear its own direction flag.
 */
using UnityEngine;

public class MoveButton : MonoBehaviour
{
    public bool IsRightButton;
    public Vector3 MyScale;
    public InputControler _InputControler;
    public Meter _Meter;
    public GameObject UnusableButton;
    public GameMnrg _GameMnrg;

    public bool b_DoSetUp;

    public MoveButton OtherButton;

    // Start is called before the first frame update
    void Start()
    {
        _InputControler = GameObject.Find("InputControler").GetComponent<InputControler>();
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
        _Meter = GameObject.Find("Meter").GetComponent<Meter>();
        // The scale from the scene is kept so RayHitOther can restore it after a press enlarges
        // the button.
        MyScale = this.transform.localScale;


        if (!IsRightButton)
        {
            OtherButton = GameObject.Find("Right").GetComponent<MoveButton>();
        }
        else
        {
            OtherButton = GameObject.Find("Left").GetComponent<MoveButton>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (_GameMnrg.UseLR == false)
        {
            UnusableButton.SetActive(true);
        }
        else if (_GameMnrg.UseLR == true)
        {
            UnusableButton.SetActive(false);


        }




    }



    public void RayHitButton()
    {
        // Presses do nothing while UseLR is false. UseLRTimer is shared by both buttons, so two
        // seconds of holding in total set UseLR to false and zero the timer.
        if (_GameMnrg.UseLR == true)
        {
            _GameMnrg.UseLRTimer += Time.deltaTime;
            if (_GameMnrg.UseLRTimer >= 2)
            {
                _GameMnrg.UseLRTimer = 0;
                _GameMnrg.UseLR = false;
            }

            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

            if (IsRightButton)
            {
                _InputControler.IsRight = true;
                _InputControler.IsLeft = false;
            }
            else
            {
                _InputControler.IsRight = false;
                _InputControler.IsLeft = true;
            }
        }

    }

    /// <summary>
    /// Clears only this button's flag, so a press on the other button survives.
    /// </summary>
    public void RayHitOther()
    {
        transform.localScale = MyScale;

        if (IsRightButton)
        {
            _InputControler.IsRight = false;
        }
        else
        {
            _InputControler.IsLeft = false;
        }
    }
}
