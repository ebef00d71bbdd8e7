/*
 * Runs the registration form. It caps every field at 30 characters and validates the input on the
 * client in a fixed order, where the first rule that fails shows its message and stops. It then
 * POSTs nick, login, password and names to the registration endpoint. A successful reply sets
 * ClientMetadata.isRegistrationSuccessful and returns to the login scene, which shows a notice. A
 * "duplicateLogin" error shows its message. Leaving by either path clears all fields first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AURORS_kernel;

public class RegistrationRoot : MonoBehaviour
{
    [SerializeField]
    private GameObject registrationNickField;
    [SerializeField]
    private GameObject registrationLoginField;
    [SerializeField]
    private GameObject registrationPasswordField;
    [SerializeField]
    private GameObject registrationRepeatPasswordField;
    [SerializeField]
    private GameObject registrationFirstNameField;
    [SerializeField]
    private GameObject registrationLastNameField;
    [SerializeField]
    private GameObject registrationErrorMessage;

    private InputField nickField;
    private InputField loginField;
    private InputField passwordField;
    private InputField repeatPasswordField;
    private InputField firstNameField;
    private InputField lastNameField;

    /// <summary>
    /// The InputField components are cached here and used by every later method, so Start must run
    /// before any button handler.
    /// </summary>
    private void Start()
    {
        nickField = registrationNickField.GetComponent<InputField>();
        loginField = registrationLoginField.GetComponent<InputField>();
        passwordField = registrationPasswordField.GetComponent<InputField>();
        repeatPasswordField = registrationRepeatPasswordField.GetComponent<InputField>();
        firstNameField = registrationFirstNameField.GetComponent<InputField>();
        lastNameField = registrationLastNameField.GetComponent<InputField>();

        nickField.characterLimit = 30;
        loginField.characterLimit = 30;
        passwordField.characterLimit = 30;
        repeatPasswordField.characterLimit = 30;
        firstNameField.characterLimit = 30;
        lastNameField.characterLimit = 30;

    }

    /// <summary>
    /// Warns when the text is non-empty but shorter than 8 characters; e.g. length 5 shows the
    /// warning, while 0 or 8 hides the label, which also clears any other message shown there.
    /// </summary>
    public void checkMinCharacterLimit(InputField input)
    {
        if (input.text.Length < 8 && input.text.Length != 0)
        {
            openRegistrationErrorMessage("Пароль не может быть меньше 8ми символов!");
        }
        else
        {
            registrationErrorMessage.SetActive(false);
        }
    }
    /// <summary>
    /// Removes leading and trailing whitespace from the field's own text, not just from a copy.
    /// </summary>
    public void trimWhiteSpace(InputField input)
    {
        input.text = input.text.Trim();
    }

    private void openRegistrationErrorMessage(string desctiption)
    {
        registrationErrorMessage.SetActive(true);
        registrationErrorMessage.GetComponent<Text>().text = desctiption;
    }

    /// <summary>
    /// A null response means the request failed and nothing is shown; error descriptions other than
    /// duplicateLogin are ignored.
    /// </summary>
    private void callBackCreateButton<T>(T responceObj) where T : REGISTRATION_Output
    {
        if (responceObj == null)
        {
            return;
        }

        if (responceObj.message.type.Equals(MESSAGE_TYPE.ERROR) && responceObj.message.description.Equals("duplicateLogin"))
        {
            openRegistrationErrorMessage("Этот логин уже занят!");
        }


        if (responceObj.message.type.Equals(MESSAGE_TYPE.SUCCESS))
        {
            ClientMetadata.isRegistrationSuccessful = true;
            loadAuthorizationScene();
        }
    }

    public void createButton()
    {
        registrationErrorMessage.SetActive(false);

        string nick = nickField.text;
        string login = loginField.text;
        string password = passwordField.text;
        string repeatpassword = repeatPasswordField.text;
        string firstName = firstNameField.text;
        string lastName = lastNameField.text;

        // Repeat password is not in this blank check, but an empty repeat fails the equality check
        // just below.
        if ((string.IsNullOrWhiteSpace(nick)) || string.IsNullOrWhiteSpace(login) || string.IsNullOrWhiteSpace(password) || string.IsNullOrWhiteSpace(firstName) || string.IsNullOrWhiteSpace(lastName))
        {
            openRegistrationErrorMessage("Заполните все поля!");
            return;
        }

        if (!repeatpassword.Equals(password))
        {
            openRegistrationErrorMessage("Пароли не совпадают!");
            return;
        }

        // Example: "abc123" has length 6 and is rejected here.
        if (password.Length < 8)
        {
            openRegistrationErrorMessage("Пароль не может быть меньше 8ми символов!");
            return;
        }

        // Requires at least one uppercase letter or one character that is neither letter nor
        // digit: "password1" fails, while "Password1" and "password!" pass.
        if (!password.Any(item => char.IsUpper(item) || !char.IsLetterOrDigit(item)))
        {
            openRegistrationErrorMessage("Пароль должен содержать хотя бы один специальный символ или букву в верхнем регистре.");
            return;
        }

        // Indexing [0] is safe because the blank check above guarantees at least one character;
        // IsNumber also matches non-ASCII digits.
        if (char.IsNumber(nick[0]) || char.IsNumber(login[0]))
        {
            openRegistrationErrorMessage("Никнейм и Логин не могут начинаться с цифр.");
            return;
        }

        // A nick may hold letters, digits and whitespace, so "Dark Elf 2" passes and "elf_2"
        // fails.
        if (nick.Any(item => !char.IsLetterOrDigit(item) && !char.IsWhiteSpace(item)))
        {
            openRegistrationErrorMessage("Никнейм не может содержать спецсимволов.");
            return;
        }


        // A login allows letters and digits only, so any space or symbol fails.
        if (login.Any(item => !char.IsLetterOrDigit(item)))
        {
            openRegistrationErrorMessage("Логин не может содержать спецсимволов и пробелов.");
            return;
        }

        // Names allow letters and whitespace only, so digits, hyphens and apostrophes are
        // rejected.
        if (firstName.Any(item => !char.IsLetter(item) && !char.IsWhiteSpace(item)) || lastName.Any(item => !char.IsLetter(item) && !char.IsWhiteSpace(item)))
        {
            openRegistrationErrorMessage("Имя и Фамилия не могут содержать спецсимволы и цифры.");
            return;
        }

        REGISTRATION_Input registrationInput = new REGISTRATION_Input();
        registrationInput.nick = nick;
        registrationInput.login = login;
        registrationInput.password = password;
        registrationInput.firstName = firstName;
        registrationInput.lastName = lastName;

        API.callRegistration<REGISTRATION_Input, REGISTRATION_Output>(registrationInput, this.callBackCreateButton);
    }

    /// <summary>
    /// Clears the flag so the login scene does not show the success notice.
    /// </summary>
    public void backButton()
    {
        ClientMetadata.isRegistrationSuccessful = false;
        loadAuthorizationScene();
    }

    /// <summary>
    /// Empties every field before the scene change, so no typed password is left in them.
    /// </summary>
    private void loadAuthorizationScene()
    {
        nickField.text = "";
        loginField.text = "";
        passwordField.text = "";
        repeatPasswordField.text = "";
        firstNameField.text = "";
        lastNameField.text = "";
        SceneManager.LoadScene(ClientMetadata.sceneName_Authorization);
    }
}
