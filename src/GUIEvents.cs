/*
 * Button handlers for the menus: Play plays a click sound, shows the Loading child and then loads
 * the game scene, and Pause opens the pause menu only while the level is being played.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUIEvents : MonoBehaviour
{
    public void Play()
    {
        SoundBase.PlayOneShot(SoundBase.Instance.click);
        transform.Find("Loading").gameObject.SetActive(true);
        SceneManager.LoadScene("game");
    }

    public void Pause()
    {
        if (LevelManager.THIS.gameStatus == Match3GameState.Playing)
        {
            GameObject.Find("Match3CanvasGlobal").transform.Find("MenuPause").gameObject.SetActive(true);
        }
    }
}
