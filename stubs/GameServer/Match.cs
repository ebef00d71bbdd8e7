// The game server's stand-in: matchmaking and a plain match on the WebSocket.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AURORS_kernel;
using AURORS_kernel.Deck_.Deck_Card_;
using AURORS_kernel.Game;
using AURORS_kernel.Game.Entities_;
using AURORS_kernel.Game.Players.PlayerEnemy_;
using AURORS_kernel.Game.Players.PlayerI_;
using Microsoft.AspNetCore.Http;

namespace GameServer {
    class Seat {
        public WebSocket socket;
        public Guid userId;
        public Guid deckId;
        public PlayerI player = new PlayerI { health = 10, money = 3 };
        public List<Guid> pile = new List<Guid>();
        public Seat enemy;
    }

    static class Match {
        static SemaphoreSlim gate = new SemaphoreSlim(1);
        static List<Seat> queue = new List<Seat>();

        public static async Task connect(HttpContext context) {
            if (!context.WebSockets.IsWebSocketRequest) {
                context.Response.StatusCode = 400;
                return;
            }

            Seat seat = new Seat { socket = await context.WebSockets.AcceptWebSocketAsync() };
            for (bool open = true; open;) {
                string text = await receive(seat.socket);
                await gate.WaitAsync();
                try {
                    open = text != null;
                    if (!open)
                        await leave(seat);
                    else if (seat.enemy == null)
                        await matchmaking(seat, JSON.deserialize<MATCHMAKING>(text));
                    else
                        await play(seat, text);
                }
                finally {
                    gate.Release();
                }
            }
        }

        static async Task<string> receive(WebSocket socket) {
            byte[] buffer = new byte[8192];
            using MemoryStream message = new MemoryStream();
            try {
                WebSocketReceiveResult result;
                do {
                    result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    message.Write(buffer, 0, result.Count);
                } while (!result.EndOfMessage);

                if (result.MessageType != WebSocketMessageType.Close)
                    return Encoding.UTF8.GetString(message.ToArray());
                if (socket.State == WebSocketState.CloseReceived)
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            }
            catch (Exception e) when (e is WebSocketException || e is OperationCanceledException) { }
            return null;
        }

        static async Task send<T>(Seat seat, T message) {
            byte[] bytes = Encoding.UTF8.GetBytes(JSON.serialize(message));
            await seat.socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
        }

        static async Task close(Seat seat) {
            seat.enemy = null;
            await seat.socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
        }

        static async Task leave(Seat seat) {
            queue.Remove(seat);
            if (seat.enemy == null)
                return;

            Seat winner = seat.enemy;
            seat.enemy = null;
            await send(winner, gameToClient(winner, WHO_IS_TYPE.ME));
            await close(winner);
        }

        static async Task matchmaking(Seat seat, MATCHMAKING message) {
            if (message.operationType != MATCHMAKING_OPERATION_TYPE.TRANSFORM_TO_QUEUE || queue.Contains(seat))
                return;

            seat.userId = message.userId;
            seat.deckId = message.deckId;
            await send(seat, new MATCHMAKING { userId = seat.userId, wherefromType = WEB_SOCKET_WHEREFROM_TYPE.BEFORE_GAME, operationType = MATCHMAKING_OPERATION_TYPE.START_SEARCH, deckId = seat.deckId });
            queue.Add(seat);
            if (queue.Count < 2)
                return;

            Seat first = queue[0];
            Seat second = queue[1];
            queue.RemoveRange(0, 2);
            first.enemy = second;
            second.enemy = first;
            deal(first, GAME_PHASE_TYPE.war);
            deal(second, GAME_PHASE_TYPE.waiting);
            foreach (Seat player in new[] { first, second }) {
                await send(player, new MATCHMAKING {
                    userId = player.userId,
                    wherefromType = WEB_SOCKET_WHEREFROM_TYPE.BEFORE_GAME,
                    operationType = MATCHMAKING_OPERATION_TYPE.FOUND_OPPONENT,
                    deckId = player.deckId,
                    enemyId = player.enemy.userId,
                    firstGameToClient = gameToClient(player, WHO_IS_TYPE.NONE)
                });
            }
        }

        static void deal(Seat seat, GAME_PHASE_TYPE phase) {
            seat.player.phase = phase;
            foreach (KeyValuePair<Guid, int> cardCount in Program.decks.value[seat.deckId].cardCountMapById)
                seat.pile.AddRange(Enumerable.Repeat(cardCount.Key, cardCount.Value));
            for (int count = 0; count < 4; count++)
                draw(seat);
        }

        static void draw(Seat seat) {
            if (seat.pile.Count == 0)
                return;

            Guid cardId = seat.pile[0];
            seat.pile.RemoveAt(0);
            Deck_Card card = Program.decks.value[seat.deckId].cards[cardId];
            bool isSpell = card.getType() == "spell";
            Guid deckCardId = Guid.NewGuid();
            seat.player.handCards.Add(deckCardId);
            seat.player.cardIdByDeckCardId.Add(deckCardId, cardId);
            seat.player.cardStore.Add(deckCardId, new Game_Entity_Card {
                cost = int.Parse(card.getPrices().Split(' ')[1]),
                damage = isSpell ? -1 : int.Parse(card.getDamage()),
                health = isSpell ? -1 : int.Parse(card.getHealth())
            });
        }

        static GameToClient gameToClient(Seat seat, WHO_IS_TYPE whoIsWin) {
            PlayerI enemy = seat.enemy.player;
            PlayerEnemy playerEnemy = new PlayerEnemy {
                health = enemy.health,
                money = enemy.money,
                phase = enemy.phase,
                minionsOnField = enemy.minionsOnField,
                selectedMinionId = enemy.selectedMinionId,
                selectedDeckId = seat.enemy.deckId,
                handCardsCount = enemy.handCards.Count
            };
            return new GameToClient { whoIsWin = whoIsWin, playerI = seat.player, playerEnemy = playerEnemy };
        }

        static async Task play(Seat seat, string text) {
            PlayerI player = seat.player;
            switch (JSON.deserialize<GAME_message>(text).operationType) {
                case GAME_OPERATION_TYPE.playCard:
                    playCard(seat, JSON.deserialize<GAME_playCard>(text));
                    break;
                case GAME_OPERATION_TYPE.selectMinion:
                    player.selectedMinionId = JSON.deserialize<GAME_selectMinion>(text).minionId;
                    break;
                case GAME_OPERATION_TYPE.moveMinion:
                    GAME_moveMinion move = JSON.deserialize<GAME_moveMinion>(text);
                    if (player.minionsOnField.TryGetValue(move.minionId, out Game_Entity_Minion minion)) {
                        minion.location = move.newLocation;
                        minion.locationIndex = move.newLocationIndex;
                    }
                    player.selectedMinionId = Guid.Empty;
                    break;
                case GAME_OPERATION_TYPE.changePhase:
                    changePhase(seat);
                    break;
            }

            Seat enemy = seat.enemy;
            Seat loser = player.health <= 0 ? seat : enemy.player.health <= 0 ? enemy : null;
            if (loser == null) {
                await send(seat, gameToClient(seat, WHO_IS_TYPE.NONE));
                await send(enemy, gameToClient(enemy, WHO_IS_TYPE.NONE));
                return;
            }

            await send(loser, gameToClient(loser, WHO_IS_TYPE.ENEMY));
            await send(loser.enemy, gameToClient(loser.enemy, WHO_IS_TYPE.ME));
            await close(seat);
            await close(enemy);
        }

        static void playCard(Seat seat, GAME_playCard message) {
            PlayerI player = seat.player;
            if (player.phase != GAME_PHASE_TYPE.war || !player.handCards.Contains(message.deckCardId) || player.cardStore[message.deckCardId].cost > player.money)
                return;

            Game_Entity_Card card = player.cardStore[message.deckCardId];
            player.handCards.Remove(message.deckCardId);
            player.money -= card.cost;
            if (card.damage < 0)
                return;

            Guid minionId = Guid.NewGuid();
            player.minionsOnField.Add(minionId, new Game_Entity_Minion {
                entityId = minionId,
                cardId = player.cardIdByDeckCardId[message.deckCardId],
                location = message.field_location,
                locationIndex = message.field_locationIndex,
                isActive = false,
                damage = card.damage,
                health = card.health
            });
        }

        static void changePhase(Seat seat) {
            PlayerI player = seat.player;
            PlayerI enemy = seat.enemy.player;
            if (player.phase == GAME_PHASE_TYPE.war) {
                foreach (Game_Entity_Minion minion in player.minionsOnField.Values.Where(minion => minion.location == ENTITY_ON_FIELD_LOCATION_TYPE.portal))
                    enemy.health -= minion.damage;
                player.phase = GAME_PHASE_TYPE.change;
            }
            else if (player.phase == GAME_PHASE_TYPE.change) {
                player.phase = GAME_PHASE_TYPE.waiting;
                enemy.phase = GAME_PHASE_TYPE.war;
                enemy.money += 2;
                draw(seat.enemy);
                foreach (Game_Entity_Minion minion in enemy.minionsOnField.Values)
                    minion.isActive = true;
            }
        }
    }
}
