/*
 * Button handlers that reload the current scene by build index or load build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {



       

    public void Retry()
    {

      SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        
    }

    public void Menu()
    {
        SceneManager.LoadScene(0);
    }

}
