/*
 * Removes its own object as soon as GameMnrg reports Clear or Defeat: after one second when
 * DoDelay is set, otherwise in the same frame.
 */
using UnityEngine;

public class ObjectDestroy : MonoBehaviour
{
    public GameMnrg _GameMnrg;
    public bool DoDelay;

    // Start is called before the first frame update
    void Start()
    {
        _GameMnrg = GameObject.Find("InputControler").GetComponent<GameMnrg>();
    }

    // Update is called once per frame
    void Update()
    {
        // DoDelay keeps the object in the scene for one second after the round ends.
        if (DoDelay)
        {

            if (_GameMnrg.Clear)
            {
                Destroy(this.gameObject, 1f);

            }
            else if (_GameMnrg.Defeat)
            {
                Destroy(this.gameObject, 1f);
            }
        }
        else
        {
            if (_GameMnrg.Clear)
            {
                Destroy(this.gameObject);

            }
            else if (_GameMnrg.Defeat)
            {
                Destroy(this.gameObject);
            }
        }

    }
}
