/*
 * Loads the named scene in single mode, which replaces the loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public void changeScene(string sceneName){
        SceneManager.LoadScene(sceneName);
    }
    
}
