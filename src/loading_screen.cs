/*
 * Loads a scene by name, or reloads the current one, through Application.LoadLevel.
 */
using UnityEngine;

public class loading_screen : MonoBehaviour
{
    public void start_loading(string scene_name)
    {
        Application.LoadLevel(scene_name);
    }

    public void start_loading_loaded()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
