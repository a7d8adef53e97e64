/*
 * Main menu controller that switches between the main panel and the level-selection panel and
 * hands level starts to Singleton; the play button with no argument starts level 1.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject levelsSelection;

    void Start()
    {
        mainMenu.SetActive(true);
        levelsSelection.SetActive(false);
    }

    void Update()
    {
        
    }

    public void OnPlayButtonClick(int levelNumber)
    {
        Singleton.instance.Play(levelNumber);
    }

    public void OnPlayButtonClick()
    {
        Singleton.instance.Play(1);
    }

    public void OnLevelsButtonClick()
    {
        mainMenu.SetActive(false);
        levelsSelection.SetActive(true);
    }

    public void OnBackButtonClick()
    {
        mainMenu.SetActive(true);
        levelsSelection.SetActive(false);
    }

    public void OnQuitButtonClick()
    {
        // Application.Quit does nothing in the Unity editor.
        Application.Quit();
    }
}
