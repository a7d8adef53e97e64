/*
 * Keeps one object alive across scene loads that tracks the current level and handles scene
 * changes. The Cancel button backs out to MainMenu, or quits the application when already in
 * MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Singleton : MonoBehaviour
{
    public int maxLevel = 1;
    public int currentLevel = 1;

    public static Singleton instance;
    private void Awake()
    {
        // A copy arriving with a later scene destroys itself, so the first instance and its
        // currentLevel survive.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            Quit();
        }
    }

    public void Quit()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            Application.Quit();
        }
        else
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
    
    public void Play(int levelNumber)
    {
        currentLevel = levelNumber;
        // Loads by build index, so level numbers must match the scene order in the build.
        SceneManager.LoadScene(levelNumber);
    }
    
    public void Reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadEndScene()
    {
        SceneManager.LoadScene("EndScene");
    }
}
