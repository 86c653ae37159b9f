/*
 * Quits the application when its Exit method is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitGame : MonoBehaviour {

    public void Exit()
    {

        Application.Quit();
    }
}
