/*
 * Marks Mouse and Dog units, both player and enemy, as fallen in while they stay in the hole's
 * trigger; Cat and Elephant pass over it.
 */
using UnityEngine;

public class Hole : MonoBehaviour
{
	

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The tagged collider sits on a child, so the Players or Enemys component is read from
            // its parent.
            Players player = other.transform.parent.gameObject.GetComponent<Players>();
            if (player.MyType == GameMnrg.AnimalType.Mouse || player.MyType == GameMnrg.AnimalType.Dog)
            {
                player.b_InHole = true;
            }
        }
        if (other.gameObject.CompareTag("Enemy"))
        {
            Enemys enemy = other.transform.parent.gameObject.GetComponent<Enemys>();
            if (enemy.MyType == GameMnrg.AnimalType.Mouse || enemy.MyType == GameMnrg.AnimalType.Dog)
            {
                enemy.b_InHole = true;
            }

        }
    }
}
