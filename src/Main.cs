using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps the current fullscreen mode.
        Screen.SetResolution(1024, 768, Screen.fullScreen);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GameStart(){
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Hooked up as a button handler under this name.
    /// </summary>
    public void Eixt()
    {
        Application.Quit();
    }
}
