using UnityEngine;

public class TestingNewScripts : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        // Runs the ImageFill countdown with argument 2 once, at Start.
        ImageFill.instance.CountDownImages(2);
    }

    // Update is called once per frame
    void Update() {
    }
}
