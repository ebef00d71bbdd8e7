/*
 * Checks client rules without playing a full match. The tests cover registration form validation
 * in the running client and the first free camp slot computed by the player state machine. They
 * also cover kernel id parsing and a JSON round trip of game state.
 */
using System;
using System.Collections.Generic;
using AURORS_kernel;
using AURORS_kernel.Deck_;
using AURORS_kernel.Game;
using AURORS_kernel.Game.Entities_;
using AURORS_kernel.Game.Players.PlayerEnemy_;
using AURORS_kernel.Game.Players.PlayerI_;
using Assets.Scenes.Game.GameManager_.GameManager_StateMachine_;
using Xunit;

namespace Tests {
    public class RuleTests {
        [Fact]
        public void registrationFormRules() {
            Play.begin();
            Play.load(ClientMetadata.sceneName_Registration, "click registration");
            // Typing a short password shows the error at once, without clicking create.
            Play.run("type password Abc1");
            Assert.Equal("Пароль не может быть меньше 8ми символов!", Play.text("errorMessage"));
            // Leading and trailing spaces in the nick are trimmed from the field.
            Play.run("type nick   Nick  ");
            Assert.Equal("Nick", Play.find("nick").GetComponent<UnityEngine.UI.InputField>().text);

            string login = Play.newLogin();
            // Each row gives nick, login, password (also used as the repeat), first name, last
            // name and the expected error. Each row breaks exactly one rule, so the same login can
            // be reused.
            string[][] cases = {
                new[] { " ", login, Play.password, "Ann", "Lee", "Заполните все поля!" },
                new[] { "Nick", login, "Abc1", "Ann", "Lee", "Пароль не может быть меньше 8ми символов!" },
                new[] { "Nick", login, "secret123", "Ann", "Lee", "Пароль должен содержать хотя бы один специальный символ или букву в верхнем регистре." },
                new[] { "1Nick", login, Play.password, "Ann", "Lee", "Никнейм и Логин не могут начинаться с цифр." },
                new[] { "Nick", "1" + login, Play.password, "Ann", "Lee", "Никнейм и Логин не могут начинаться с цифр." },
                new[] { "Ni#ck", login, Play.password, "Ann", "Lee", "Никнейм не может содержать спецсимволов." },
                new[] { "Nick", login + "_", Play.password, "Ann", "Lee", "Логин не может содержать спецсимволов и пробелов." },
                new[] { "Nick", login, Play.password, "Ann", "Lee2", "Имя и Фамилия не могут содержать спецсимволы и цифры." }
            };
            foreach (string[] rule in cases) {
                Play.fill(rule[0], rule[1], rule[2], rule[2], rule[3], rule[4]);
                Assert.Equal(rule[5], Play.text("errorMessage"));
            }
            // No row registers, so the client stays on the registration scene.
            Assert.Equal(ClientMetadata.sceneName_Registration, Play.scene);
        }

        [Fact]
        public void firstFreePlaceInCamp() {
            // userInfo gets an empty deck under plantsGuid before the state machine is built with
            // that id.
            ClientMetadata.userInfo = new UserInfo { decks = new DRS_TYPE<Dictionary<Guid, Deck>> { value = new Dictionary<Guid, Deck> { [ClientMetadata.plantsGuid] = new Deck() } } };
            GameManager_StateMachine_PlayerI I = new GameManager_StateMachine_PlayerI(null, ClientMetadata.plantsGuid);
            I.player = new PlayerI();
            void place(ENTITY_ON_FIELD_LOCATION_TYPE location, params int[] indexes) {
                foreach (int index in indexes)
                    I.player.minionsOnField.Add(Guid.NewGuid(), new Game_Entity_Minion { location = location, locationIndex = index });
            }

            // Camp slots 0 and 2 are taken. The portal minion at index 1 does not fill camp slot
            // 1, so 1 is expected.
            place(ENTITY_ON_FIELD_LOCATION_TYPE.camp, 2, 0);
            place(ENTITY_ON_FIELD_LOCATION_TYPE.portal, 1);
            Assert.Equal(1, I.getFirstFreePositionInCamp());
            // Now camp slots 0 to 6 are all taken, and the method reports this with -1.
            place(ENTITY_ON_FIELD_LOCATION_TYPE.camp, 1, 3, 4, 5, 6);
            Assert.Equal(-1, I.getFirstFreePositionInCamp());
        }

        [Fact]
        public void kernelIdAndJson() {
            // A plain name with no packed id gives an empty dictionary.
            Assert.Empty(ID.getIdInfo("tilesOfTheChoice"));
            Guid id = Guid.NewGuid();
            // getNewId packs the type and guid, and getIdInfo splits them back out under the
            // "Type" and "Guid" keys.
            Dictionary<string, string> idInfo = ID.getIdInfo(ID.getNewId("MyMinion", id.ToString()));
            Assert.Equal("MyMinion", idInfo["Type"]);
            Assert.Equal(id.ToString(), idInfo["Guid"]);

            JSON.createObj();
            PlayerI playerI = new PlayerI { health = 7, phase = GAME_PHASE_TYPE.change, selectedMinionId = id };
            playerI.minionsOnField.Add(id, new Game_Entity_Minion { entityId = id, location = ENTITY_ON_FIELD_LOCATION_TYPE.portal, locationIndex = 3, isActive = true });
            string text = JSON.serialize(new GameToClient { whoIsWin = WHO_IS_TYPE.ENEMY, playerI = playerI, playerEnemy = new PlayerEnemy { handCardsCount = 2 } });
            // The enum is written by its name, not its number.
            Assert.Contains("\"whoIsWin\":\"ENEMY\"", text);

            // Every field set above must come back through its getter after deserializing.
            GameToClient back = JSON.deserialize<GameToClient>(text);
            Assert.Equal(WHO_IS_TYPE.ENEMY, back.whoIsWin);
            Assert.Equal(GAME_PHASE_TYPE.change, back.playerI.getPhase());
            Assert.Equal(7, back.playerI.getHealth());
            Assert.Equal(id, back.playerI.getSelectedMinionId());
            Game_Entity_Minion minion = back.playerI.getMinionsOnField()[id];
            Assert.Equal(ENTITY_ON_FIELD_LOCATION_TYPE.portal, minion.getLocation());
            Assert.Equal(3, minion.getLocationIndex());
            Assert.True(minion.getIsActive());
            Assert.Equal(2, back.playerEnemy.getHandCardsCount());
        }
    }
}
