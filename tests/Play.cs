/*
 * Drives the game client end to end for tests. The first call to begin starts a local game server
 * on a free loopback port and starts the client host. Helpers then send text commands such as
 * "click" and "type" to the host, and poll scene objects until a condition holds. Enemy plays the
 * opponent directly over a WebSocket, joining matchmaking with its own user id so that a signed-in
 * client is paired with it. While Enemy waits for a message, it keeps pumping client frames
 * through Play.until, so both sides advance on one thread. The server, enemy and log are shared
 * static state, so test parallelization is turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AURORS_kernel;
using AURORS_kernel.Game;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    static class Play {
        /// <summary>
        /// Password given to every account made by register; it meets the form's length and
        /// upper-case rules checked in RuleTests.
        /// </summary>
        public const string password = "Secret123";

        /// <summary>
        /// Holds "localhost:port" once begin has started the server; null means nothing is started
        /// yet. Enemy builds its socket URI from it.
        /// </summary>
        public static string server;
        public static int quits;
        /// <summary>
        /// Set by the Enemy constructor, so begin can end a match left running by an earlier test.
        /// </summary>
        public static Enemy enemy;
        /// <summary>
        /// Receives console output only while offline runs; it stays null until offline is first
        /// called.
        /// </summary>
        public static StringWriter log;

        static WebApplication app;

        public static string scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>
        /// Brings the client back to the authorization scene, starting the server and host on the
        /// first call only.
        /// </summary>
        public static void begin() {
            if (server == null) {
                // Port 0 lets the OS choose a free port. The listener is stopped at once so the
                // server can bind that same port.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                server = "localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                Environment.SetEnvironmentVariable("AURORS_SERVER", server);
                startServer();
                Application.quitting += () => quits++;
                Host.Program.start();
            }
            // An unfinished game is ended by closing the enemy's socket, and the end-match scene
            // must appear before authorization is reloaded.
            if (scene == ClientMetadata.sceneName_Game && enemy.state.whoIsWin == WHO_IS_TYPE.NONE) {
                enemy.close();
                until(() => scene == ClientMetadata.sceneName_EndMatch);
            }
            SceneManager.LoadScene(ClientMetadata.sceneName_Authorization);
            until(() => find("Authorization") != null);
        }

        static void startServer() {
            // The server listens on the same host:port that was put into AURORS_SERVER before the
            // host started.
            app = GameServer.Program.createApp(new[] { "--urls", "http://" + server });
            // Waiting on StartAsync means callers continue only after the server is listening.
            Task.Run(() => app.StartAsync()).Wait();
        }

        /// <summary>
        /// Runs steps with the server stopped and the console redirected to a fresh log, and
        /// returns what was written. The finally block restores the console and restarts the server
        /// even if steps throw.
        /// </summary>
        public static string offline(Action steps) {
            // A token that is already cancelled tells StopAsync not to wait for a graceful
            // shutdown.
            Task.Run(() => app.StopAsync(new CancellationToken(true))).Wait();
            TextWriter console = Console.Out;
            Console.SetOut(log = new StringWriter());
            try {
                steps();
                // A short wait lets the client write its reaction before the console is restored.
                Host.Program.wait(0.2f);
            }
            finally {
                Console.SetOut(console);
                startServer();
            }
            return log.ToString();
        }

        public static bool logged(string text) {
            lock (Console.Out)
                return log.ToString().Contains(text);
        }

        public static void run(params string[] commands) {
            foreach (string command in commands)
                Host.Program.command(command);
        }

        /// <summary>
        /// Lets the host run one frame after each failed check, and fails the test after 10 seconds
        /// of game time. One more frame after success lets the change settle.
        /// </summary>
        public static void until(Func<bool> condition) {
            for (float end = Time.time + 10; !condition(); Host.Program.wait(0))
                Assert.True(Time.time < end, "timed out");
            Host.Program.wait(0);
        }

        public static void load(string sceneName, params string[] commands) {
            run(commands);
            until(() => scene == sceneName);
        }

        public static GameObject find(string path) {
            return Host.Program.find(path);
        }

        public static string text(string path) {
            return find(path).GetComponent<Text>().text;
        }

        public static string sprite(string path) {
            return find(path).GetComponent<Image>().sprite.name;
        }

        /// <summary>
        /// Returns the names of active direct children whose names start with prefix; the default
        /// empty prefix keeps them all.
        /// </summary>
        public static string[] children(string path, string prefix = "") {
            return find(path).transform.Cast<Transform>().Select(child => child.gameObject).Where(child => child.activeSelf && child.name.StartsWith(prefix)).Select(child => child.name).ToArray();
        }

        public static string[] roots() {
            return SceneManager.GetActiveScene().GetRootGameObjects().Where(obj => obj.activeSelf).Select(obj => obj.name).ToArray();
        }

        /// <summary>
        /// Returns the hand child whose name label shows displayName, for use as a path prefix;
        /// First throws when no card matches.
        /// </summary>
        public static string card(string displayName) {
            return children("myHand").First(name => text(name + "/name") == displayName);
        }

        public static void fill(string nick, string login, string password, string repeatPassword, string firstName, string lastName) {
            run("type nick " + nick, "type login " + login, "type password " + password, "type repeatPassword " + repeatPassword, "type firstName " + firstName, "type lastName " + lastName, "click create");
        }

        /// <summary>
        /// Builds "player" plus 8 hex digits of a new Guid, for example player3f9a0c1b. It starts
        /// with a letter, as the login rule requires.
        /// </summary>
        public static string newLogin() {
            return "player" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Returning to the authorization scene after "click create" is what marks a successful
        /// registration.
        /// </summary>
        public static string register() {
            string login = newLogin();
            load(ClientMetadata.sceneName_Registration, "click registration");
            fill("Nick", login, password, password, "Ann", "Lee");
            until(() => scene == ClientMetadata.sceneName_Authorization);
            return login;
        }

        public static void signIn() {
            run("type login " + register(), "type password " + password);
            load(ClientMetadata.sceneName_MainMenu, "click signIn");
        }

        /// <summary>
        /// The Enemy is created only after a spinner object appears, so its matchmaking request
        /// meets a client that is already searching. The method returns once the myHealth label has
        /// text.
        /// </summary>
        public static Enemy match() {
            begin();
            signIn();
            load(ClientMetadata.sceneName_BeforeGame, "click startGame");
            run("click plants", "click choise");
            until(() => find("spinner") != null);
            new Enemy();
            // The ?. covers frames where myHealth does not exist yet.
            until(() => find("myHealth")?.GetComponent<Text>().text != null);
            return enemy;
        }

        /// <summary>
        /// The first click turns the button's sprite into protectionButton; the second click ends
        /// the turn, and the button disappears.
        /// </summary>
        public static void pass() {
            run("click phaseButton");
            until(() => sprite("phaseButton") == "protectionButton");
            run("click phaseButton");
            until(() => find("phaseButton") == null);
        }
    }

    /// <summary>
    /// Opponent that speaks the game protocol over a raw WebSocket under a random userId. state
    /// holds the last GameToClient received.
    /// </summary>
    class Enemy {
        ClientWebSocket socket = new ClientWebSocket();
        public Guid userId = Guid.NewGuid();
        public GameToClient state;

        /// <summary>
        /// Registers itself as Play.enemy, queues with the undead deck and expects START_SEARCH,
        /// then FOUND_OPPONENT. The first game state in that reply seeds state.
        /// </summary>
        public Enemy() {
            Play.enemy = this;
            socket.ConnectAsync(new Uri("ws://" + Play.server + "/client/game"), default).Wait();
            send(new MATCHMAKING { userId = userId, wherefromType = WEB_SOCKET_WHEREFROM_TYPE.BEFORE_GAME, operationType = MATCHMAKING_OPERATION_TYPE.TRANSFORM_TO_QUEUE, deckId = ClientMetadata.undeadGuid });
            Assert.Equal(MATCHMAKING_OPERATION_TYPE.START_SEARCH, JSON.deserialize<MATCHMAKING>(receive()).operationType);
            MATCHMAKING found = JSON.deserialize<MATCHMAKING>(receive());
            Assert.Equal(MATCHMAKING_OPERATION_TYPE.FOUND_OPPONENT, found.operationType);
            state = found.firstGameToClient;
        }

        public void send<T>(T message) {
            // Each message is sent as a single, complete text frame of JSON.
            socket.SendAsync(Encoding.UTF8.GetBytes(JSON.serialize(message)), WebSocketMessageType.Text, true, default).Wait();
        }

        public void send(GAME_message message, GAME_OPERATION_TYPE operationType) {
            message.userId = userId;
            message.operationType = operationType;
            send(message);
        }

        /// <summary>
        /// Reads into an 8 KB buffer until EndOfMessage, so a longer message spans several reads.
        /// Play.until keeps the client running while the socket is idle.
        /// </summary>
        string receive() {
            byte[] buffer = new byte[8192];
            MemoryStream message = new MemoryStream();
            WebSocketReceiveResult result;
            do {
                Task<WebSocketReceiveResult> receiving = socket.ReceiveAsync(buffer, default);
                Play.until(() => receiving.IsCompleted);
                result = receiving.Result;
                message.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            return Encoding.UTF8.GetString(message.ToArray());
        }

        public GameToClient next() {
            return state = JSON.deserialize<GameToClient>(receive());
        }

        /// <summary>
        /// Tests the current state first, so it returns without reading when the condition already
        /// holds.
        /// </summary>
        public GameToClient until(Func<GameToClient, bool> condition) {
            while (!condition(state))
                next();
            return state;
        }

        /// <summary>
        /// The two changePhase messages match the two clicks in Play.pass. Play.pass then waits for
        /// the client's phaseButton to come back.
        /// </summary>
        public void pass() {
            send(new GAME_changePhase(), GAME_OPERATION_TYPE.changePhase);
            send(new GAME_changePhase(), GAME_OPERATION_TYPE.changePhase);
            Play.until(() => Play.find("phaseButton") != null);
        }

        /// <summary>
        /// Only the sending side is closed; begin uses this to end a running match.
        /// </summary>
        public void close() {
            socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", default).Wait();
        }
    }
}
