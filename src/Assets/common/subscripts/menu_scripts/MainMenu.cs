/*
 * Main menu buttons: start connects the WebSocket and opens the pre-game scene only if the
 * connection succeeds; the others open the bestiary or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AURORS_kernel;

public class MainMenu : MonoBehaviour
{
    private void Awake()
    {
        // Sets up the statics that are needed once the user has logged in, before any button can
        // be pressed.
        InitializerStatics.initializeAfterAuthorization();
    }

    private void onConnectCallback(bool value)
    {
        if (!value) { return; }
        SceneManager.LoadScene(ClientMetadata.sceneName_BeforeGame);
    }

    public void startGameButton()
    {   
        // The scene changes later, in onConnectCallback, and only when that callback receives
        // true.
        API.connectWebSocket(onConnectCallback);
    }

    public void exitButton()
    {
        Application.Quit();
    }

    public void bestiary(){
        SceneManager.LoadScene(ClientMetadata.sceneName_Bestiary);
    }
}
