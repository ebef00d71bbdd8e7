/*
 * Builds each screen's objects in code. register maps every scene name from ClientMetadata to a
 * builder. Each builder creates objects with create and attaches the screen's script. It gives the
 * script its objects either by plain field assignment or through serialize, which sets a field by
 * name via reflection. Buttons are wired straight to script methods through onClick listeners, and
 * objects made with hidden start deactivated, so Program.find and Program.show treat them as
 * absent until they are activated.
 */
using System;
using System.Reflection;
using Assets.Scenes.BeforeGame;
using Assets.Scenes.Bestiary;
using Assets.Scenes.Game;
using Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.Controls;
using Assets.Scenes.Game.GameManager_.BEHAVIOR.field;
using AURORS_kernel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host {
    static class Scenes {
        public static void register() {
            SceneManager.sceneBuilders[ClientMetadata.sceneName_Authorization] = authorization;
            SceneManager.sceneBuilders[ClientMetadata.sceneName_Registration] = registration;
            SceneManager.sceneBuilders[ClientMetadata.sceneName_MainMenu] = mainMenu;
            SceneManager.sceneBuilders[ClientMetadata.sceneName_BeforeGame] = beforeGame;
            SceneManager.sceneBuilders[ClientMetadata.sceneName_Game] = game;
            SceneManager.sceneBuilders[ClientMetadata.sceneName_EndMatch] = endMatch;
            SceneManager.sceneBuilders[ClientMetadata.sceneName_Bestiary] = bestiary;
        }

        /// <summary>
        /// Components are added in argument order before parenting. A null parent leaves the object
        /// at the scene root, which is where the first segment of a find path is looked up.
        /// </summary>
        static GameObject create(string name, GameObject parent, params Type[] components) {
            GameObject obj = new GameObject(name);
            foreach (Type component in components)
                obj.AddComponent(component);
            obj.transform.SetParent(parent?.transform);
            return obj;
        }

        /// <summary>
        /// Returns its argument so it can wrap a create call inline.
        /// </summary>
        static GameObject hidden(GameObject obj) {
            obj.SetActive(false);
            return obj;
        }

        static void button(string name, GameObject parent, UnityAction onClick) {
            create(name, parent, typeof(Button)).GetComponent<Button>().onClick.AddListener(onClick);
        }

        /// <summary>
        /// Sets an instance field of any visibility on the script's runtime type and returns the
        /// value for chaining. The name must match exactly, because GetField gives null for an
        /// unknown name and the SetValue call on null then throws NullReferenceException.
        /// </summary>
        static GameObject serialize(MonoBehaviour script, string field, GameObject value) {
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
            return value;
        }

        static void authorization() {
            create("EventSystem", null, typeof(EventSystem));
            Authorization root = create("Authorization", null, typeof(Authorization)).GetComponent<Authorization>();
            // The form's children are added as login, password, signIn, registration, cancel, the
            // order in which the tab test expects Tab to visit them before wrapping to login.
            GameObject form = create("form", null, typeof(TabNavigation));
            serialize(root, "loginInputField", create("login", form, typeof(InputField)));
            serialize(root, "passwordInputField", create("password", form, typeof(InputField)));
            button("signIn", form, root.onClickSingInButton);
            button("registration", form, root.onClickRegistrationButton);
            button("cancel", form, root.cancelButton);
            // The error text is a hidden root object, so find("errorMessage") returns null until a
            // script shows it. The tests wait on exactly that.
            serialize(root, "errorMessage", hidden(create("errorMessage", null, typeof(Text))));
        }

        static void registration() {
            create("EventSystem", null, typeof(EventSystem));
            RegistrationRoot root = create("Registration", null, typeof(RegistrationRoot)).GetComponent<RegistrationRoot>();
            GameObject form = create("form", null, typeof(TabNavigation));
            foreach (string name in new[] { "nick", "login", "password", "repeatPassword", "firstName", "lastName" }) {
                // Each short name yields the script's field name; for example, "repeatPassword"
                // becomes "registrationRepeatPasswordField". The field variable is declared inside
                // the loop, so each lambda captures its own InputField.
                InputField field = serialize(root, "registration" + char.ToUpper(name[0]) + name.Substring(1) + "Field", create(name, form, typeof(InputField))).GetComponent<InputField>();
                field.onEndEdit.AddListener(text => root.trimWhiteSpace(field));
                // Only the password field gets the length check, added after its trim listener.
                if (name == "password")
                    field.onEndEdit.AddListener(text => root.checkMinCharacterLimit(field));
            }
            button("create", form, root.createButton);
            button("back", form, root.backButton);
            serialize(root, "registrationErrorMessage", hidden(create("errorMessage", null, typeof(Text))));
        }

        static void mainMenu() {
            // Unlike authorization and registration, this screen creates no EventSystem object.
            MainMenu root = create("MainMenu", null, typeof(MainMenu)).GetComponent<MainMenu>();
            button("startGame", null, root.startGameButton);
            button("bestiary", null, root.bestiary);
            button("exit", null, root.exitButton);
        }

        static void beforeGame() {
            BeforeGame_Root root = create("BeforeGame", null, typeof(BeforeGame_Root)).GetComponent<BeforeGame_Root>();
            root.choiseDeck = create("choiseDeck", null);
            root.searchOpponent = hidden(create("searchOpponent", null));
            // The two borders and the choise button start hidden. The same three objects are
            // handed to both faction behaviors, so either button can show or hide all of them.
            // Under choiseDeck the children are ordered plantsBorder, undeadBorder, choise,
            // plants, undead.
            GameObject plantsBorder = hidden(create("plantsBorder", root.choiseDeck, typeof(Image)));
            GameObject undeadBorder = hidden(create("undeadBorder", root.choiseDeck, typeof(Image)));
            GameObject choiseButton = hidden(create("choise", root.choiseDeck, typeof(BeforeGame_ChoiseButtonBehavior)));
            BeforeGame_plantsButtonBehavior plants = create("plants", root.choiseDeck, typeof(BeforeGame_plantsButtonBehavior)).GetComponent<BeforeGame_plantsButtonBehavior>();
            plants.plantsBorder = plantsBorder;
            plants.undeadBorder = undeadBorder;
            plants.choiseButton = choiseButton;
            BeforeGame_undeadButtonBehavior undead = create("undead", root.choiseDeck, typeof(BeforeGame_undeadButtonBehavior)).GetComponent<BeforeGame_undeadButtonBehavior>();
            undead.plantsBorder = plantsBorder;
            undead.undeadBorder = undeadBorder;
            undead.choiseButton = choiseButton;
            // The spinner and cancel live under searchOpponent, which starts hidden, so find
            // cannot reach them until it is shown.
            create("spinner", root.searchOpponent, typeof(Image), typeof(BeforeGame_SpinnerBehavior));
            create("cancel", root.searchOpponent, typeof(BeforeGame_CancelButton));
        }

        static void game() {
            GameRoot root = create("Game", null, typeof(GameRoot)).GetComponent<GameRoot>();
            root.rootField = create("field", null);
            root.rootCanvas = create("canvas", null);
            // For "my" and "enemy", this creates objects and fields named with the side prefix,
            // such as myHalf, enemyHand and myHeroAvatar. Each hero holds its avatar, health and
            // mithril objects, which are the paths the tests read.
            foreach (string side in new[] { "my", "enemy" }) {
                GameObject half = serialize(root, side + "Half", create(side + "Half", root.rootCanvas));
                serialize(root, side + "Hand", create(side + "Hand", half));
                GameObject hero = serialize(root, side + "Hero", create(side + "Hero", half));
                serialize(root, side + "HeroAvatar", create(side + "HeroAvatar", hero, typeof(Image)));
                serialize(root, side + "Health", create(side + "Health", hero, typeof(Text)));
                serialize(root, side + "Mithril", create(side + "Mithril", hero, typeof(Text)));
            }
            root.phaseButton = create("phaseButton", root.rootCanvas, typeof(Image), typeof(PhaseButton_BEHAVIOR));
            create("closeButton", root.rootCanvas, typeof(CloseButton_BEHAVIOR));

            // The templates sit under an inactive root, so find never returns them and show skips
            // the whole subtree.
            GameObject prefabs = hidden(create("prefabs", null));
            root.figure = create("figure", prefabs);
            create("picture", root.figure, typeof(Renderer));
            create("sleep", root.figure);
            create("damage", root.figure, typeof(TextMesh));
            create("health", root.figure, typeof(TextMesh));
            hidden(create("activeIndicator", root.figure));
            root.prefabTilesOfTheChoice = create("tilesOfTheChoice", prefabs);
            // There is one tile per location index, named tile~0 up to one below
            // Constans.locationIndexMax; the tests click tile~2.
            for (int index = 0; index < Constans.locationIndexMax; index++)
                create("tile~" + index, root.prefabTilesOfTheChoice, typeof(TilesOfTheChoice_Tile_BEHAVIOR));
            root.portalArea = create("portalArea", prefabs);
        }

        static void endMatch() {
            EndMatch_root root = create("EndMatch", null, typeof(EndMatch_root)).GetComponent<EndMatch_root>();
            root.winForm = create("winForm", null);
            root.loseForm = create("loseForm", null);
            // winForm and loseForm both start active here, while the tests expect only one of them
            // among the roots once a match ends.
            create("click", null, typeof(EndMatch_click));
        }

        static void bestiary() {
            BestiaryRoot root = create("Bestiary", null, typeof(BestiaryRoot)).GetComponent<BestiaryRoot>();
            root.cardListContent = create("cardListContent", null);
            root.cardPreview = create("cardPreview", null);
            root.cardPreview.GetComponent<RectTransform>().sizeDelta = new Vector2(312, 456);
            root.cardDescription = create("cardDescription", null, typeof(Text));
            root.plantButton = create("plants", null, typeof(Image), typeof(Button));
            root.plantButton.GetComponent<Button>().onClick.AddListener(root.onClickPlantButton);
            root.undeadButton = create("undead", null, typeof(Image), typeof(Button));
            root.undeadButton.GetComponent<Button>().onClick.AddListener(root.onClickUndeadButton);
            root.filterInputField = create("filter", null, typeof(InputField));
            // Only back goes through the button helper. The faction buttons also carry an Image,
            // and are stored in BestiaryRoot fields before their listeners are added.
            button("back", null, root.onClickBackButton);
        }
    }
}
