/*
 * Shows one selectable animal card whose look follows the selected type in InputControler and the
 * energy in Meter. Each frame CurrentCard first sets the edges and scale, then Update may switch
 * to the red edge, so the later step wins.
 */
using UnityEngine;

public class Card : MonoBehaviour
{
    public InputControler _InputControler;
    public GameMnrg.AnimalType _AnimalType;
    public GameMnrg.AnimalType PreFrameType;
    public GameObject WhiteEdge;
    public GameObject BlackEdge;
    public GameObject RedEdge;
    public GameObject MoveCountCard;
    public Meter _Meter;
    public float SpawnCost;
    public float Meter;

    private GameMnrg _GameMnrg;

    public TextMesh MoveCounterText;
    // Start is called before the first frame update
    void Start()
    {
        _InputControler = GameObject.Find("InputControler").GetComponent<InputControler>();
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
        PreFrameType = _InputControler.MyType;
        WhiteEdge.SetActive(false);
        _Meter = GameObject.Find("Meter").GetComponent<Meter>();

        WhiteEdge.SetActive(false);
        BlackEdge.SetActive(true);
        RedEdge.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        CurrentCard();

        // Red marks a card that is not selected but whose SpawnCost the meter already covers; the
        // selected card keeps its white edge even when affordable.
        if (_Meter.EnergyMeter >= SpawnCost && _AnimalType != _InputControler.MyType){
            RedEdge.SetActive(true);
            WhiteEdge.SetActive(false);
            BlackEdge.SetActive(false);

        }

        PreFrameType = _InputControler.MyType;
    }

    void CurrentCard()
    {
        if (_AnimalType == _InputControler.MyType)
        {
            // The selected card grows to 1.175 in x and z while y stays at 1.
            Vector3 currentScale = new Vector3(1.175f, 1f, 1.175f);
            transform.localScale = currentScale;
            WhiteEdge.SetActive(true);
            RedEdge.SetActive(false);
            BlackEdge.SetActive(false);

        }
        else
        {
            transform.localScale = Vector3.one;
            WhiteEdge.SetActive(false);
            RedEdge.SetActive(false);
            BlackEdge.SetActive(true);
        }
    }


}
