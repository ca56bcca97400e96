using UnityEngine;

public partial class MissionStatementStars : MonoBehaviour
{
    public Vector2[] starIndex;
    public GameObject starPrefab;
    public GameObject noStarPrefab;

    
    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {

    }
}
