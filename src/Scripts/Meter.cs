using UnityEngine;

public class Meter : MonoBehaviour
{
    public float EnergyMeter;
    public float Test;
    public TextMesh CounterNum;

    // Start is called before the first frame update
    void Start()
    {
        transform.localScale = new Vector3(0, 1, 1);

        CounterNum = GameObject.Find("CountNum/Text").GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        // The cast truncates, so 2.9 shows as 2.
        int count = (int)EnergyMeter;
        CounterNum.text = count.ToString();

        Vector3 localScale = transform.localScale;
        // Fills 1 per second while below 10, and the last frame can pass 10 slightly. Bar width
        // grows 0.1 per second, reaching 1 at 10 if it started at 0.
        if (EnergyMeter < 10)
        {
            EnergyMeter += 1 * Time.deltaTime;
            localScale.x += 0.1f * Time.deltaTime;
        }
        transform.localScale = localScale;

    }
}
