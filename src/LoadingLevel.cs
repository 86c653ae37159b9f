/*
 * Switches to the scene named Beta when Loader is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadingLevel : MonoBehaviour {

    public void Loader()
    {

        SceneManager.LoadScene("Beta");
    }

}
