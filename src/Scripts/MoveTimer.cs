/*
 * Swaps between an on card and an off card as GameMnrg.UseLR changes, and shows the energy meter
 * value on a child text, rounded to one decimal.
 */
using UnityEngine;

public class MoveTimer : MonoBehaviour
{
    public InputControler _InputControler;
    public GameObject OnCard;
    public GameObject OffCard;

    private GameMnrg _GameMnrg;
    public Meter _Meter;

    public TextMesh MoveCounterText;

    // Start is called before the first frame update
    void Start()
    {
        _InputControler = GameObject.Find("InputControler").GetComponent<InputControler>();
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
        OnCard.SetActive(false);
        _Meter = GameObject.Find("Meter").GetComponent<Meter>();

        OffCard.SetActive(true); 
        // The text is looked up once at start, by its child path under this object.
        MoveCounterText = transform.Find("LRButtonCard_3/Text").GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        MoveCardCount();

        if (_GameMnrg.UseLR)
        {

            OnCard.SetActive(true);
            OffCard.SetActive(false);
        }
        else
        {
            OnCard.SetActive(false);
            OffCard.SetActive(true);
        }






    }

    void MoveCardCount()
    {
        float energy;
        energy = _Meter.EnergyMeter;

        // Scaling by 10 before rounding keeps one decimal: 3.46 becomes 34.6, rounds to 35 and
        // shows as 3.5.
        energy *= 10;
        energy = Mathf.Round(energy);
        energy /= 10;

        MoveCounterText.text = energy.ToString();
    }





}
