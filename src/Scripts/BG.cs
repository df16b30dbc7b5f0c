using UnityEngine;

public class BG : MonoBehaviour
{
    public GameMnrg _GameMnrg;
    public GameObject[] BackGround;
    public bool b_RoundEnd;

    // Start is called before the first frame update
    void Start()
    {
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
    }

    // Update is called once per frame
    void Update()
    {
        // Acts only on the first frame a round ends, because b_RoundEnd still holds the previous
        // frame's state.
        if ((_GameMnrg.Defeat || _GameMnrg.Clear) && !b_RoundEnd)
        {
            // The integer overload excludes the max, so index is 0 to 3.
            int index = Random.Range(0, 4);
            for (int i = 0; i < BackGround.Length; i++)
            {
                BackGround[i].SetActive(i == index);
            }
        }
        b_RoundEnd = _GameMnrg.Defeat || _GameMnrg.Clear;
    }
}
