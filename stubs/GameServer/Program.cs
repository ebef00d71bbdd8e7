// The game server's stand-in: accounts and decks over HTTP, the WebSocket handed to Match.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AURORS_kernel;
using AURORS_kernel.Deck_;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer {
    /// <summary>
    /// The `ghoulId` value is a card id. The bestiary uses it both as the list entry's object name
    /// and as a suffix of the preview's object name.
    /// </summary>
    public static class Program {
        const string serverVersion = "2fZavFrIhXAk";

        static Dictionary<string, (string password, Guid guid)> accounts = new Dictionary<string, (string, Guid)>();

        internal static DRS_TYPE<Dictionary<Guid, Deck>> decks;

        public static void Main(string[] args) {
            createApp(args).Run();
        }

        public static WebApplication createApp(string[] args) {
            JSON.createObj();
            decks = JSON.deserialize<DRS_TYPE<Dictionary<Guid, Deck>>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "decks.json")));

            WebApplication app = WebApplication.Create(args);
            app.UseWebSockets();
            app.MapPost("/client/registration", async (HttpRequest request) => answer(registration(await read<REGISTRATION_Input>(request))));
            app.MapPost("/client/authorization", async (HttpRequest request) => answer(authorization(await read<AUTHORIZATION_Input>(request))));
            app.Map("/client/game", Match.connect);
            return app;
        }

        static async Task<T> read<T>(HttpRequest request) {
            return JSON.deserialize<T>(await new StreamReader(request.Body).ReadToEndAsync());
        }

        static IResult answer<T>(T output) {
            return Results.Text(JSON.serialize(output), "application/json");
        }

        static MESSAGE message(MESSAGE_TYPE type, string description) {
            return new MESSAGE { type = type, description = description };
        }

        static REGISTRATION_Output registration(REGISTRATION_Input input) {
            lock (accounts) {
                if (accounts.ContainsKey(input.login))
                    return new REGISTRATION_Output { message = message(MESSAGE_TYPE.ERROR, "duplicateLogin") };

                accounts.Add(input.login, (input.password, Guid.NewGuid()));
                return new REGISTRATION_Output { message = message(MESSAGE_TYPE.SUCCESS, "") };
            }
        }

        static AUTHORIZATION_Output authorization(AUTHORIZATION_Input input) {
            lock (accounts) {
                if (input.version != serverVersion)
                    return new AUTHORIZATION_Output { message = message(MESSAGE_TYPE.ERROR, "version") };
                if (!accounts.ContainsKey(input.login))
                    return new AUTHORIZATION_Output { message = message(MESSAGE_TYPE.ERROR, "noMatches") };
                if (accounts[input.login].password != input.password)
                    return new AUTHORIZATION_Output { message = message(MESSAGE_TYPE.ERROR, "invalidCredentials") };

                UserInfo userInfo = new UserInfo { guid = accounts[input.login].guid, decks = decks };
                return new AUTHORIZATION_Output { message = message(MESSAGE_TYPE.SUCCESS, ""), userInfo = userInfo };
            }
        }
    }
}
