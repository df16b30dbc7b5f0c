/*
 * Turns the first touch, or a held left mouse button, into a raycast from the main camera each
 * frame. The hit point moves the Pointer and is handed to it for spawning, and hits on the L/R
 * buttons also call Pointer.MoveMeterSubs. LRButton then sets the IsLeft and IsRight flags that
 * Enemys reads in FixedUpdate.
 */
using UnityEngine;

public class InputControler : MonoBehaviour
{
    public bool IsLeft;
    public bool IsRight;
    public GameMnrg.AnimalType MyType;
    public Pointer _Pointer;
    public GameObject Test;
    public MoveButton LButton;
    public MoveButton RButton;
    public Meter _Meter;


    // Start is called before the first frame update
    void Start()
    {
        _Pointer = GameObject.Find("Pointer").GetComponent<Pointer>();
        _Meter = gameObject.GetComponent<Meter>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;

        int touchCount = Input.touchCount;
        Vector3 touchPos = Vector3.zero;

        bool touching = false;


        // Touch takes priority over the mouse when both are present.
        if (touchCount != 0)
        {
            touchPos = Input.GetTouch(0).position;
            touching = true;

        }
        else if (Input.GetMouseButton(0))
        {
            touchPos = Input.mousePosition;
            touching = true;
        }
        if (touching)
        {

            Ray ray = Camera.main.ScreenPointToRay(touchPos);

            if (Physics.Raycast(ray,out hit))
            {
                _Pointer.transform.position = hit.point;
                _Pointer.SpawningAnimals(hit.collider, hit.point);

                if (hit.collider.CompareTag("LButton")
                    || hit.collider.CompareTag("RButton"))
                {
                    _Pointer.MoveMeterSubs();
                }
                LRButton(hit.collider);
            }
            else
            {
                // A miss releases both buttons but leaves the pointer at its last hit point; with
                // no input at all, the pointer is parked at x = -100.
                LButton.RayHitOther();
                RButton.RayHitOther();
            }
        }
        else
        {
            LButton.RayHitOther();
            RButton.RayHitOther();
            _Pointer.transform.position = new Vector3(-100, 0, 0);
        }

    }

    /// <summary>
    /// Pressing one button releases the other, so these calls never leave both direction flags set.
    /// </summary>
    void LRButton(Collider coll)
    {
        if (coll.CompareTag("LButton"))
        {
            LButton.RayHitButton();
            RButton.RayHitOther();
        }
        else if (coll.CompareTag("RButton"))
        {
            RButton.RayHitButton();
            LButton.RayHitOther();
        }
        else
        {
            LButton.RayHitOther();
            RButton.RayHitOther();
        }
    }




}
