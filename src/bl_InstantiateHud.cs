/*
 * Pressing F spawns one randomly picked Hud prefab, unrotated, at Point plus a random offset.
 */
using UnityEngine;

public class bl_InstantiateHud : MonoBehaviour
{
    public GameObject[] Hud;
    public Transform Point;

    public void Instantiate()
    {
        // The integer Range overloads exclude the max, so x and z fall in -150..149, y in 1..299,
        // and id is always a valid index.
        float xPosition = Random.Range(-150, 150);
        float YPosition = Random.Range(1, 300);
        float ZPosition = Random.Range(-150, 150);
        Vector3 OffSet = new Vector3(xPosition, YPosition, ZPosition);
        int id = Random.Range(0, Hud.Length);
        Instantiate(Hud[id], Point.position + OffSet, Quaternion.identity);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            Instantiate();
        }
    }

}
