/*
 * Keeps one object per tag alive across scene loads, destroying this one when more than one object
 * carries objectTag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroy : MonoBehaviour
{
    public string objectTag;

    private void Awake()
    {
        var activeScene = SceneManager.GetActiveScene();
        Debug.Log("Active scene is '" + activeScene.name + "'.");
        if (GameObject.FindGameObjectsWithTag(objectTag).Length > 1)
            Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }
}
