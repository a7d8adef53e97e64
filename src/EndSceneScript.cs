/*
 * Runs the end screen: next starts the level after the current one, and back calls Singleton.Quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndSceneScript : MonoBehaviour
{
    public Button nextButton;

    void Start()
    {
        // The next button is disabled once the current level reaches maxLevel, so no level past
        // the last can be requested.
        if (Singleton.instance.currentLevel >= Singleton.instance.maxLevel)
        {
            nextButton.interactable = false;
        }
    }

    void Update()
    {
        
    }

    public void OnNextButtonClick()
    {
        Singleton.instance.Play(Singleton.instance.currentLevel + 1);
    }

    public void OnBackButtonClick()
    {
        Singleton.instance.Quit();
    }
}
