/*
 * When a collider tagged Enemy enters, its parent object is destroyed two seconds later.
 */
using UnityEngine;

public class UpEnemyDest : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            Destroy(other.transform.parent.gameObject, 2);
        }
    }
}
