/*
 * Handles main menu buttons: the button name picks between loading MainScene, swapping the menu
 * for the credits image and back, and quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    public GameObject menu;
    public Image credits;
    public void onButtonClick(string buttonName)
    {
        if (buttonName == "Play")
        {
            SceneManager.LoadScene("MainScene");
        }
        // Each name is checked on its own, and a name that matches none of them does nothing.
        if (buttonName == "Credits")
        {
            menu.SetActive(false);
            credits.gameObject.SetActive(true);
        }
        if (buttonName == "Quit")
        {
            Application.Quit();
        }
        if (buttonName == "Back")
        {
            menu.SetActive(true);
            credits.gameObject.SetActive(false);
        }
    }
}
