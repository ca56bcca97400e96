/*
 * On Awake, takes the loaded scene at position LevelToLoad in the scene manager's list, moves each
 * of its root objects into this object's scene, then unloads the emptied scene. LevelToLoad must
 * be below sceneCount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NeededObjectsLoad : MonoBehaviour {

    public int LevelToLoad;
    private Scene NecessaryScene;
    private GameObject[] SceneObjects;
    private void Awake() {

        Debug.Log(SceneManager.sceneCount);
        
        NecessaryScene = SceneManager.GetSceneAt(LevelToLoad);
        SceneObjects = NecessaryScene.GetRootGameObjects();
        
        foreach (GameObject sceneObject in SceneObjects) {
            SceneManager.MoveGameObjectToScene(sceneObject , gameObject.scene);
        }
        
        SceneManager.UnloadScene(NecessaryScene);
    }
}
