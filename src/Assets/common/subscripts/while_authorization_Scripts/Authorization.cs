/*
 * Drives the login screen: it sends the typed login, password and client version to the
 * authorization endpoint and reacts to the reply. A null reply, meaning the request failed,
 * changes nothing. An error reply maps known descriptions to messages in the error label. A
 * success reply stores the user info in ClientMetadata and loads the main menu. On start, the same
 * label shows a notice when the registration screen has just reported success.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AURORS_kernel;
using Assets.common.API;


public class Authorization : MonoBehaviour
{
    [SerializeField]
    private GameObject loginInputField;
    [SerializeField]
    private GameObject passwordInputField;
    [SerializeField]
    private GameObject errorMessage;

    private void Awake()
    {
        InitializerStatics.initializeDuringAuthorization();
    }

    /// <summary>
    /// isRegistrationSuccessful is set by the registration screen before it returns here, and
    /// cleared by its back button.
    /// </summary>
    void Start()
    {
        if (ClientMetadata.isRegistrationSuccessful)
        {
            // The label normally used for errors carries the "registration succeeded" notice.
            openAuthorizationErrorMessage("Регистрация прошла успешно!");
        }
    }

    /// <summary>
    /// A null response is how API reports a network or status failure; nothing is shown to the user
    /// in that case.
    /// </summary>
    private void callBackSingInButton<T>(T responceObj) where T : AUTHORIZATION_Output
    {
        if (responceObj == null)
        {
            return;
        }

        if (responceObj.message.type.Equals(MESSAGE_TYPE.ERROR))
        {
            // Only "version", "invalidCredentials" and "noMatches" get a message; any other error
            // description leaves the label hidden.
            switch (responceObj.message.description)
            {
                case "version":
                    {
                        openAuthorizationErrorMessage("Клиент устарел! Обновитесь");
                        break;
                    }

                case "invalidCredentials":
                case "noMatches":
                    {
                        openAuthorizationErrorMessage("Учетной записи не существует");
                        break;
                    }
            }

        }

        
        if (responceObj.message.type.Equals(MESSAGE_TYPE.SUCCESS))
        {
            ClientMetadata.userInfo = responceObj.userInfo;
            SceneManager.LoadScene(ClientMetadata.sceneName_MainMenu);
        }
    }

    /// <summary>
    /// Hides any earlier message first, so only the result of this attempt is shown.
    /// </summary>
    public void onClickSingInButton()
    {
        errorMessage.SetActive(false);

        AUTHORIZATION_Input authorizationInput = new AUTHORIZATION_Input();
        authorizationInput.login = loginInputField.GetComponent<InputField>().text;
        authorizationInput.password = passwordInputField.GetComponent<InputField>().text;
        // The server checks this value and answers "version" when the client is out of date.
        authorizationInput.version = ClientMetadata.serverVersion;

        API.callAutorisation<AUTHORIZATION_Input, AUTHORIZATION_Output>(authorizationInput, this.callBackSingInButton);
    }

    public void cancelButton()
    {
        Application.Quit();
    }

    public void onClickRegistrationButton()
    {
        SceneManager.LoadScene(ClientMetadata.sceneName_Registration);
    }

    private void openAuthorizationErrorMessage(string desctiption)
    {
        errorMessage.SetActive(true);
        errorMessage.GetComponent<Text>().text = desctiption;
    }
}
