/*
 * On a 2D trigger contact with a collider whose tag contains "Base", moves that object further
 * along x and clears its rotation, with spacing that widens as the level runs.
 */
using UnityEngine;

public class AddBlock : MonoBehaviour
{
    // on trigger enter 

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag.Contains("Base"))
        {
            Vector3 collider_pos = collider.transform.position;

            Debug.Log("Object: " + collider.name);

            // New x adds 3×scale+18 plus 8×random(1, 1+t/20). At t=60s that random term is 8 to 32
            // units, and y lands between -7 and -6.
            collider.transform.position = new Vector3(collider_pos.x + 3.0f * collider.transform.localScale.x + 18 + 8 * Random.Range(1.0f, 1 + 3 * Time.timeSinceLevelLoad / 60), -7 + Random.Range(0f, 1f), collider_pos.z);
            collider.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
}
