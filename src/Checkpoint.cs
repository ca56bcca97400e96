using UnityEngine;

/// <summary>
/// Only one entry of CPArray is active at a time, and CPArray needs at least one element.
/// </summary>
public class Checkpoint : MonoBehaviour
{
    public GameObject[] CPArray;
    int CPIndex;
    // Start is called before the first frame update
    void Start()
    {
        CPIndex = 0;
        for (int i = 0; i < CPArray.Length; i++)
        {
            CPArray[i].SetActive(false);
        }

        CPArray[0].SetActive(true);
    }

    public void ChangeCheckpoint()
    {
        // The checkpoint just reached becomes the reset point before the index moves to the next
        // one; after the last it starts again at the first.
        GameManager.instance.CurrentResetPoint = CPArray[CPIndex].transform;
        CPIndex = (CPIndex + 1) % CPArray.Length;
        GameManager.instance.DestinationLookAtObject.Target = CPArray[CPIndex].transform;

        for (int i = 0; i < CPArray.Length; i++)
        {
            CPArray[i].SetActive(false);
        }

        CPArray[CPIndex].SetActive(true);
    }

}
