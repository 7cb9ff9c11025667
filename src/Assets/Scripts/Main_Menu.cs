/*
 * Button handlers that load the Game and Main_Menu scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main_Menu : MonoBehaviour
{
    public void Play_Game()
    {
        SceneManager.LoadScene("Game");
    }

    public void Go_Menu()
    {
        SceneManager.LoadScene("Main_Menu");
    }
}
