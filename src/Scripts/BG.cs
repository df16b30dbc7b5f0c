using UnityEngine;

public class BG : MonoBehaviour
{
    public GameMnrg _GameMnrg;
    public GameObject[] BackGround;

    // Start is called before the first frame update
    void Start()
    {
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_GameMnrg.Defeat || _GameMnrg.Clear)
        {
            int index = Random.Range(0, 4);
            BackGround[index].SetActive(true);
        }
    }
}
