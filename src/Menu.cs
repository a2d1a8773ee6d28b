using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // GetKey is true on every frame the key is held, not only on release.
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
	}
    public void LoadSceneByName(string name)
    {
        SceneManager.LoadScene(name);
    }
}
