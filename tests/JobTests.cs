/*
 * End-to-end xUnit tests that drive the client through Play with command strings in the Host
 * console's verbs (type, click, enter, exit, key, wait) and check scenes, texts, sprites and child
 * lists. Play.offline runs a step and yields a log string, so the tests can require that a lost
 * server ends in a logged HttpRequestException or WebSocket failure, with no ThrowAsync and no
 * scene change. From matchmaking on, an Enemy plays the second seat against Match, which starts
 * each seat on 10 health, 3 mithril and four cards.
 */
using System.Linq;
using AURORS_kernel;
using AURORS_kernel.Game.Entities_;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests {
    public class JobTests {
        /// <summary>
        /// This is the Ghoul card's id. The card list and the preview name their objects by it, so
        /// the test clicks it and reads "preview-" plus the id.
        /// </summary>
        const string ghoulId = "7e2b9c14-3a6d-4f0e-8b21-5d9a4c3e6b01";

        [Fact]
        public void signIn() {
            Play.begin();
            string login = Play.register();
            // A wrong password and an unknown login are both expected to show the same error text.
            Play.run("type login " + login, "type password Wrong1234", "click signIn");
            Play.until(() => Play.find("errorMessage") != null);
            Assert.Equal("Учетной записи не существует", Play.text("errorMessage"));
            Play.run("type login " + Play.newLogin(), "click signIn");
            Play.until(() => Play.find("errorMessage") != null);
            Assert.Equal("Учетной записи не существует", Play.text("errorMessage"));
            // With the server unreachable, sign-in must log HttpRequestException without
            // ThrowAsync and stay on the authorization scene.
            string log = Play.offline(() => {
                Play.run("type login " + login, "type password " + Play.password, "click signIn");
                Play.until(() => Play.logged("HttpRequestException"));
            });
            Assert.DoesNotContain("ThrowAsync", log);
            Assert.Equal(ClientMetadata.sceneName_Authorization, Play.scene);

            Play.load(ClientMetadata.sceneName_MainMenu, "type login " + login, "type password " + Play.password, "click signIn");
        }

        [Fact]
        public void register() {
            Play.begin();
            string login = Play.newLogin();
            Play.load(ClientMetadata.sceneName_Registration, "click registration");
            // The arguments follow the form's field order: nick, login, password, repeatPassword,
            // firstName, lastName. Here the repeat differs, so the mismatch message is expected.
            Play.fill("Nick", login, Play.password, "Secret124", "Ann", "Lee");
            Assert.Equal("Пароли не совпадают!", Play.text("errorMessage"));

            Play.fill("Nick", login, Play.password, Play.password, "Ann", "Lee");
            // After a success, the client returns to authorization and shows the success text in
            // the same errorMessage object.
            Play.until(() => Play.scene == ClientMetadata.sceneName_Authorization);
            Assert.Equal("Регистрация прошла успешно!", Play.text("errorMessage"));

            Play.load(ClientMetadata.sceneName_Registration, "click registration");
            Play.fill("Nick", login, Play.password, Play.password, "Ann", "Lee");
            Play.until(() => Play.find("errorMessage") != null);
            // Registering the same login again reaches the server's duplicateLogin answer, shown
            // as this text.
            Assert.Equal("Этот логин уже занят!", Play.text("errorMessage"));
            string log = Play.offline(() => {
                Play.fill("Nick", Play.newLogin(), Play.password, Play.password, "Ann", "Lee");
                Play.until(() => Play.logged("HttpRequestException"));
            });
            Assert.DoesNotContain("ThrowAsync", log);
            // A failed offline registration leaves errorMessage hidden.
            Assert.Null(Play.find("errorMessage"));
            Play.load(ClientMetadata.sceneName_Authorization, "click back");
        }

        [Fact]
        public void tab() {
            Play.begin();
            // Six Tab presses visit the form children in creation order and wrap back to login,
            // with one frame run through "wait 0" after each press.
            foreach (string name in new[] { "login", "password", "signIn", "registration", "cancel", "login" }) {
                Play.run("key tab", "wait 0");
                Assert.Same(Play.find("form/" + name), EventSystem.current.currentSelectedGameObject);
            }
            // These are malformed commands: no key, an unknown key, no seconds, and typing into a
            // button. Command only prints a message for each, so the scene stays on authorization.
            Play.run("key", "key nokey", "wait", "type signIn Ann");
            Assert.Equal(ClientMetadata.sceneName_Authorization, Play.scene);
        }

        [Fact]
        public void mainMenu() {
            Play.begin();
            Play.signIn();
            // Starting a game offline must log the failed WebSocket.Connect and leave the main
            // menu in place.
            string log = Play.offline(() => {
                Play.run("click startGame");
                Play.until(() => Play.logged("WebSocket.Connect"));
            });
            Assert.DoesNotContain("ThrowAsync", log);
            Assert.Equal(ClientMetadata.sceneName_MainMenu, Play.scene);

            Play.load(ClientMetadata.sceneName_Bestiary, "click bestiary");
            Play.load(ClientMetadata.sceneName_MainMenu, "click back");
            Play.load(ClientMetadata.sceneName_BeforeGame, "click startGame");
            // Inside BeforeGame while offline, receiving fails first, then choosing plants and
            // confirming must fail on send, both without ThrowAsync.
            log = Play.offline(() => {
                Play.until(() => Play.logged("WebSocket.Receive"));
                Play.run("click plants", "click choise");
                Play.until(() => Play.logged("WebSocket.Send"));
            });
            Assert.DoesNotContain("ThrowAsync", log);
        }

        [Fact]
        public void bestiary() {
            Play.begin();
            Play.signIn();
            Play.load(ClientMetadata.sceneName_Bestiary, "click bestiary");
            string[] names() => Play.children("cardListContent").Select(card => Play.text(card + "/name")).ToArray();
            // Plants is listed first. "click undead" swaps the list, and the filter matches
            // case-insensitively, so "gHo" keeps only Ghoul.
            Assert.Equal(new[] { "Peashooter", "Wall-nut", "Sun Burst" }, names());

            Play.run("click undead");
            Assert.Equal(new[] { "Ghoul", "Skeleton Guard", "Dark Ritual" }, names());
            Play.run("type filter gHo");
            Assert.Equal(new[] { "Ghoul" }, names());

            Play.run("click " + ghoulId);
            Assert.Equal("Ghoul", Play.text("cardPreview/preview-" + ghoulId + "/name"));
            Assert.Equal("A hungry ghoul from the old cemetery.", Play.text("cardDescription"));
            // No root named CardTemplate_Face may remain after previewing a card.
            Assert.DoesNotContain("CardTemplate_Face", Play.roots());
            Play.load(ClientMetadata.sceneName_MainMenu, "click back");

            // Opening the bestiary without signing in, and offline, must not throw
            // NullReferenceException and must show an empty list.
            Play.begin();
            string log = Play.offline(() => {
                UnityEngine.SceneManagement.SceneManager.LoadScene(ClientMetadata.sceneName_Bestiary);
                Play.until(() => Play.find("cardListContent") != null);
            });
            Assert.DoesNotContain("NullReferenceException", log);
            Assert.Empty(Play.children("cardListContent"));
        }

        [Fact]
        public void matchmaking() {
            Play.begin();
            Play.signIn();
            Play.load(ClientMetadata.sceneName_BeforeGame, "click startGame");
            Play.run("click plants", "click undead");
            // After plants and then undead, plantsBorder is absent from the listed children while
            // undeadBorder and the choise button remain.
            Assert.Equal(new[] { "undeadBorder", "choise", "plants", "undead" }, Play.children("choiseDeck"));

            Play.run("click choise");
            Play.until(() => Play.find("spinner") != null);
            float angle = Play.find("spinner").transform.eulerAngles.z;
            Play.run("wait 0.1");
            // The spinner's z angle must be lower after 0.1 seconds than before.
            Assert.True(Play.find("spinner").transform.eulerAngles.z < angle);
            Play.load(ClientMetadata.sceneName_MainMenu, "click cancel");

            Play.load(ClientMetadata.sceneName_BeforeGame, "click startGame");
            Play.run("click plants", "click choise");
            Play.until(() => Play.find("spinner") != null);
            // Cancelling while the search socket has failed must still return to the main menu
            // without ThrowAsync.
            string log = Play.offline(() => {
                Play.until(() => Play.logged("WebSocket.Receive"));
                Play.load(ClientMetadata.sceneName_MainMenu, "click cancel");
            });
            Assert.DoesNotContain("ThrowAsync", log);

            Play.load(ClientMetadata.sceneName_BeforeGame, "click startGame");
            Play.run("click plants", "click choise");
            Play.until(() => Play.find("spinner") != null);
            // The Enemy joins after the client is already queued. Match pairs the two, deals war
            // to the client as the first seat, and reports the client's plants deck to the enemy.
            Enemy enemy = new Enemy();
            Play.until(() => Play.scene == ClientMetadata.sceneName_Game);
            Assert.Equal(ClientMetadata.plantsGuid, enemy.state.playerEnemy.getSelectedDeckId());
        }

        [Fact]
        public void gameScreen() {
            Enemy enemy = Play.match();
            Assert.Equal("plantsHero", Play.sprite("myHeroAvatar"));
            Assert.Equal("undeadHero", Play.sprite("enemyHeroAvatar"));
            // The 10 and 3 are each seat's starting PlayerI values in Match, and the four cards
            // come from deal's four draws.
            Assert.Equal(new[] { "10", "3", "10", "3" }, new[] { "myHealth", "myMithril", "enemyHealth", "enemyMithril" }.Select(Play.text));
            Assert.Equal(4, Play.children("myHand", "MyCard~").Length);
            Assert.Equal(4, Play.children("enemyHand", "EnemyCard~").Length);

            Play.pass();
            enemy.until(state => state.playerI.getPhase() == GAME_PHASE_TYPE.war);
            // The enemy plays its first hand card into camp; Match creates the minion with
            // isActive false.
            enemy.send(new GAME_playCard { deckCardId = enemy.state.playerI.getHandCards()[0], field_location = ENTITY_ON_FIELD_LOCATION_TYPE.camp }, GAME_OPERATION_TYPE.playCard);
            Game_Entity_Minion minion = enemy.until(state => state.playerI.getMinionsOnField().Count == 1).playerI.getMinionsOnField().Values.First();
            enemy.send(new GAME_selectMinion { minionId = minion.getEntityId() }, GAME_OPERATION_TYPE.selectMinion);
            string figure = "EnemyMinion~" + minion.getEntityId();
            Play.until(() => Play.find(figure + "/activeIndicator") != null);
            Assert.NotNull(Play.find(figure + "/sleep"));
            Assert.Equal("3", Play.find(figure + "/damage").GetComponent<TextMesh>().text);
            // The enemy entered war with 3 + 2 mithril and 4 + 1 cards from Match.changePhase. One
            // played card brings the hand back to 4, and the mithril check expects that card to
            // cost 2.
            Assert.Equal("3", Play.text("enemyMithril"));
            Assert.Equal(4, Play.children("enemyHand", "EnemyCard~").Length);
        }

        [Fact]
        public void playCard() {
            Enemy enemy = Play.match();
            Play.run("click " + Play.card("Wall-nut"), "click " + Play.card("Peashooter"));
            Play.until(() => Play.children("field", "MyMinion~").Length == 1);
            string figure = "field/" + Play.children("field", "MyMinion~")[0];
            Assert.NotNull(Play.find(figure + "/sleep"));
            // Mithril falls from 3 to 1 and one of the four cards leaves the hand. The enemy then
            // sees the minion in camp at index 0.
            Assert.Equal("1", Play.text("myMithril"));
            Assert.Equal(new[] { "Peashooter", "Wall-nut", "Wall-nut" }, Play.children("myHand").Select(card => Play.text(card + "/name")));

            Game_Entity_Minion minion = enemy.next().playerEnemy.getMinionsOnField().Values.Single();
            Assert.Equal(ENTITY_ON_FIELD_LOCATION_TYPE.camp, minion.getLocation());
            Assert.Equal(0, minion.getLocationIndex());
        }

        [Fact]
        public void moreInfo() {
            Play.match();
            string card = Play.card("Wall-nut");
            Play.run("enter " + card);
            Assert.Equal("Wall-nut", Play.text("canvas/moreInfoCard/name"));
            Play.run("exit " + card);
            Assert.Null(Play.find("moreInfoCard"));

            Play.run("click " + Play.card("Peashooter"));
            Play.until(() => Play.children("field", "MyMinion~").Length == 1);
            string picture = Play.children("field", "MyMinion~")[0] + "/picture";
            Play.run("enter " + picture);
            Assert.Equal("Peashooter", Play.text("canvas/moreInfoCard/name"));
            Play.run("exit " + picture);
            Assert.Null(Play.find("moreInfoCard"));
        }

        [Fact]
        public void selectAndMoveMinion() {
            Enemy enemy = Play.match();
            Play.run("click " + Play.card("Peashooter"));
            Play.until(() => Play.children("field", "MyMinion~").Length == 1);
            string figure = Play.children("field", "MyMinion~")[0];
            Play.run("click phaseButton");
            Play.until(() => Play.sprite("phaseButton") == "protectionButton");
            // The 0.4 second wait gives the click time to act before the test asserts that nothing
            // was selected. A minion played this turn gives no indicator and no portal tiles.
            Play.run("click " + figure + "/picture", "wait 0.4");
            Assert.Null(Play.find(figure + "/activeIndicator"));
            Assert.Null(Play.find("portal~tilesOfTheChoice"));

            Play.run("click phaseButton");
            Play.until(() => Play.find("phaseButton") == null);
            // When the enemy ends its turn, Match.changePhase sets isActive on the client's
            // minions and gives the client war. Selection still fails in war and works only after
            // switching to the change phase.
            enemy.pass();
            Play.run("click " + figure + "/picture", "wait 0.4");
            Assert.Null(Play.find(figure + "/activeIndicator"));
            Play.run("click phaseButton");
            Play.until(() => Play.sprite("phaseButton") == "protectionButton");
            Play.run("click " + figure + "/picture");
            Play.until(() => Play.find(figure + "/activeIndicator") != null);
            Assert.NotNull(Play.find("camp~tilesOfTheChoice"));

            // Clicking tile 2 moves the minion, and the enemy must then see it at portal index 2.
            Play.run("click portal~tilesOfTheChoice/tile~2");
            Assert.Null(Play.find("portal~tilesOfTheChoice"));
            Game_Entity_Minion minion = enemy.until(state => state.playerEnemy.getMinionsOnField().Values.Any(minion => minion.getLocation() == ENTITY_ON_FIELD_LOCATION_TYPE.portal)).playerEnemy.getMinionsOnField().Values.Single();
            Assert.Equal(2, minion.getLocationIndex());

            Play.run("click phaseButton");
            Play.until(() => Play.find("phaseButton") == null);
            // Once the turn is over, clicking the minion must select nothing.
            Play.run("click " + figure + "/picture", "wait 0.4");
            Assert.Null(Play.find(figure + "/activeIndicator"));
        }

        [Fact]
        public void changePhase() {
            Enemy enemy = Play.match();
            Assert.Equal("attackButton", Play.sprite("phaseButton"));
            Play.run("click phaseButton");
            Play.until(() => Play.sprite("phaseButton") == "protectionButton");
            Assert.NotNull(Play.find("field/portalArea"));
            Play.run("click phaseButton");
            Play.until(() => Play.find("phaseButton") == null);
            // The second click ends the turn: the phase button goes away, the enemy moves to war,
            // and its mithril reads 3 + 2 = 5.
            Assert.Equal(GAME_PHASE_TYPE.war, enemy.until(state => state.playerI.getPhase() != GAME_PHASE_TYPE.waiting).playerI.getPhase());
            Assert.Equal("5", Play.text("enemyMithril"));
        }

        [Fact]
        public void endOfMatch() {
            Enemy enemy = Play.match();
            // Closing the enemy socket makes Match.leave send the client a win, which opens
            // EndMatch with winForm.
            enemy.close();
            Play.until(() => Play.scene == ClientMetadata.sceneName_EndMatch);
            Assert.Equal(new[] { "EndMatch", "winForm", "click" }, Play.roots());
            Play.load(ClientMetadata.sceneName_MainMenu, "click click");

            enemy = Play.match();
            Play.pass();
            enemy.until(state => state.playerI.getPhase() == GAME_PHASE_TYPE.war);
            for (int index = 0; index < 2; index++)
                enemy.send(new GAME_playCard { deckCardId = enemy.state.playerI.getHandCards()[index], field_location = ENTITY_ON_FIELD_LOCATION_TYPE.portal, field_locationIndex = index }, GAME_OPERATION_TYPE.playCard);
            enemy.pass();
            Assert.Equal("4", Play.text("myHealth"));
            Play.pass();
            enemy.send(new GAME_changePhase(), GAME_OPERATION_TYPE.changePhase);
            Play.until(() => Play.scene == ClientMetadata.sceneName_EndMatch);
            Assert.Equal(new[] { "EndMatch", "loseForm", "click" }, Play.roots());
        }

        [Fact]
        public void quit() {
            Play.begin();
            // Each of cancel, exit and closeButton is expected to raise Play.quits by one. Leaving
            // the match also makes Match.leave send the enemy ME.
            int quits = Play.quits;
            Play.run("click cancel");
            Assert.Equal(quits + 1, Play.quits);
            Play.signIn();
            Play.run("click exit");
            Assert.Equal(quits + 2, Play.quits);

            Enemy enemy = Play.match();
            Play.run("click closeButton");
            Assert.Equal(quits + 3, Play.quits);
            Assert.Equal(WHO_IS_TYPE.ME, enemy.until(state => state.whoIsWin != WHO_IS_TYPE.NONE).whoIsWin);
        }
    }
}
