/*
 * Loads a stored scene by name, either at once or asynchronously, after fully disabling player
 * input. A flag set by Enable and cleared by Disable blocks loading while it is off. SetSceneName
 * must be called before loading. Quit exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using VContainer;

public class SceneChanger : MonoBehaviour
{
    [Inject] private PlayerController _playerController;
    

    /// <summary>
    /// The flag starts true, so loading works until Disable is called.
    /// </summary>
    private bool _active = true;
    private string _sceneName;

    public void SetSceneName(string sceneName)
    {
        _sceneName = sceneName;
    }

    /// <summary>
    /// Enable is used for animations only,not for buttons
    /// </summary>
    public void Enable()
    {
        _active = true;
    }
    
    /// <summary>
    /// Disable is used for animations only,not for buttons
    /// </summary>
    public void Disable()
    {
        _active = false;
    }
    
    public void ChangeScene()
    {
        if (!_active)
        {
            return;
        }
        
        _playerController.DisableInputFull();

        SceneManager.LoadScene(_sceneName);
    }

    public void ChangeSceneAsync()
    {
        if (!_active)
        {
            return;
        }
        
        _playerController.DisableInputFull();

        // The returned operation is not kept; the scene switches when loading completes.
        SceneManager.LoadSceneAsync(_sceneName);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
