using UnityEngine;

public class RotatingBlade : MonoBehaviour
{
    public bool IsRight;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 temp;
        temp = transform.eulerAngles;

        // Turns 40 degrees per second around y. IsRight picks the direction.
        if(IsRight)
        {
            temp.y += 40 * Time.deltaTime;
        }
        else if(!IsRight)
        {
            temp.y -= 40 * Time.deltaTime;
        }

        transform.eulerAngles = temp;
    }
}
