using System.Net.Http;
using System.Threading.Tasks;
using AURORS_kernel;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Http.Headers;
using System.Text;
using Assets.common.API;

/// <summary>
/// Holds the handlers that SetWebSocketCallBack passes to the shared socket: one takes received
/// text and one takes a boolean on close.
/// </summary>
public class WebSocketCallBacks
{
    public FUNC_VOID_STRING onReceivedCallback;
    public FUNC_VOID_BOOLEAN onCloseCallback;
}

static class API
{
    /// WEBSOCKET
    private const string webSocketControllerName = "game";
    /// WEBSOCKET

    /// AUTHORIZATION
    private const string autorizationControllerName = "authorization";
    /// AUTHORIZATION

    /// REGISTRATION
    private const string registrationControllerName = "registration";
    /// REGISTRATION

    static HttpClient client;
    static string webSocketProtocol = "ws";
    static string baseProtocol = "http";
    /// <summary>
    /// The host and port come from the AURORS_SERVER environment variable, with a fixed default
    /// otherwise; getUpdateRequestUri places this value right after the scheme, so it must not
    /// contain a scheme itself.
    /// </summary>
    static string baseUri = System.Environment.GetEnvironmentVariable("AURORS_SERVER") ?? "test-game-server.example:2409";
    static string suffixUri = "client";
    static string mediaType = "application/json";
    static Encoding encoding = Encoding.UTF8;

    /// <summary>
    /// Stays null until createObj runs; setting callbacks, connecting, sending and closing all go
    /// through this one instance.
    /// </summary>
    static WebSocket webSocket = null;

    /// <summary>
    /// Must be called before any request or socket method, because they all dereference client or
    /// webSocket.
    /// </summary>
    public static void createObj()
    {
        client = new HttpClient();
        client.BaseAddress = new System.Uri(baseUri);
        client.DefaultRequestHeaders.Accept.Clear();
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
        webSocket = new WebSocket();
    }

    public static void SetWebSocketCallBack(WebSocketCallBacks webSocketCallBacks)
    {
        webSocket.SetCallbacks(webSocketCallBacks);
    }

    public static async void connectWebSocket(FUNC_VOID_BOOLEAN onConnectCallback)
    {
        string requestUri = getUpdateRequestUri(webSocketControllerName, true);

        await webSocket.Connect(requestUri, onConnectCallback);
    }

    public static async void SendWebSocket(string message)
    {
        await webSocket.Send(message);
    }

    public static async void CloseWebSocket()
    {
        await webSocket.Close();
    }

    /// <summary>
    /// POSTs content to the authorization controller; the callback gets either the deserialized
    /// reply or default(ClassNameOutput) on failure.
    /// </summary>
    public static void callAutorisation<ClassNameInput, ClassNameOutput>(ClassNameInput content, FUNC_VOID_GENERIC<ClassNameOutput> callback)
    {
        callController(autorizationControllerName, APIRequesType.POST, content, callback);
    }

    public static void callRegistration<ClassNameInput, ClassNameOutput>(ClassNameInput content, FUNC_VOID_GENERIC<ClassNameOutput> callback)
    {
        callController(registrationControllerName, APIRequesType.POST, content, callback);
    }

    /// <summary>
    /// Bodyless overload: it passes default(ClassNameInput) as the content, and getResponse sends
    /// no body when that serializes to a null or empty string.
    /// </summary>
    private static async void callController<ClassNameInput, ClassNameOutput>(string requestUri, APIRequesType type, FUNC_VOID_GENERIC<ClassNameOutput> callback)
    {
        await getAPIResponseMessage<ClassNameInput, ClassNameOutput>(requestUri, type, default(ClassNameInput), callback);
    }

    private static async void callController<ClassNameInput, ClassNameOutput>(string requestUri, APIRequesType type, ClassNameInput content, FUNC_VOID_GENERIC<ClassNameOutput> callback)
    {
        await getAPIResponseMessage<ClassNameInput, ClassNameOutput>(requestUri, type, content, callback);
    }

    private static string getUpdateRequestUri(string requestUri, bool isWebSocketUri)
    {
        string protocol = isWebSocketUri
            ? webSocketProtocol
            : baseProtocol;

        return string.Format("{0}://{1}/{2}/{3}", protocol, baseUri, suffixUri, requestUri);
    }

    /// <summary>
    /// Builds the HTTP URI, serializes content, awaits getResponse, and always reports through
    /// exactly one callback call on the caught paths.
    /// </summary>
    private static async Task getAPIResponseMessage<ClassNameInput, ClassNameOutput>(string requestUri, APIRequesType type, ClassNameInput content, FUNC_VOID_GENERIC<ClassNameOutput> callback)
    {
        string updatedRequestUri = getUpdateRequestUri(requestUri, false);
        string message = JSON.serialize(content);

        HttpResponseMessage response = await getResponse(updatedRequestUri, type, message);

        try
        {
            // A failed request comes back from getResponse as a 503, so this throws and control
            // falls to the catch, which hands default output to the callback.
            response.EnsureSuccessStatusCode();

            if (response.Content is null)
            {
                throw new HttpRequestException();
            }

            // The body is read synchronously via Result, then parsed into the caller's output
            // type.
            ClassNameOutput responseObject = JSON.deserialize<ClassNameOutput>(response.Content.ReadAsStringAsync().Result);
            callback(responseObject);
        }
        catch (System.Exception e) when (e is System.IO.IOException || e is HttpRequestException)
        {
            UnityEngine.Debug.Log(e);
            callback(default(ClassNameOutput));
        }
    }

    private static async Task<HttpResponseMessage> getResponse(string requestUri, APIRequesType type, string content)
    {
        // A null or empty serialized message means the request carries no body at all.
        HttpContent stringContent = string.IsNullOrEmpty(content) ? null : new StringContent(content, encoding, mediaType);

        try
        {
            // Picks the verb from type; any other value leaves response null.
            HttpResponseMessage response = (type == APIRequesType.GET)
                ? await GET(requestUri)
                : (type == APIRequesType.POST)
                    ? await POST(requestUri, stringContent)
                    : (type == APIRequesType.PUT)
                        ? await PUT(requestUri, stringContent)
                        : (type == APIRequesType.DELETE)
                            ? await DELETE(requestUri)
                            : null;

            response.EnsureSuccessStatusCode();

            // Only 200 counts as success here, so other 2xx codes such as 201 or 204 are also
            // routed to the failure path.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                throw new HttpRequestException();
            }

            return response;
        }
        catch (System.Exception e) when (e is System.IO.IOException || e is HttpRequestException)
        {
            UnityEngine.Debug.Log(e);
            // Failures are returned rather than thrown, so the caller sees a non-success status
            // and takes its own failure branch.
            return new HttpResponseMessage(System.Net.HttpStatusCode.ServiceUnavailable);
        }
    }

    private static async Task<HttpResponseMessage> GET(string requestUri)
    {
        return await client.GetAsync(requestUri);
    }
    private static async Task<HttpResponseMessage> POST(string requestUri, HttpContent stringContent)
    {
        return await client.PostAsync(requestUri, stringContent);
    }
    private static async Task<HttpResponseMessage> PUT(string requestUri, HttpContent stringContent)
    {
        return await client.PutAsync(requestUri, stringContent);
    }
    private static async Task<HttpResponseMessage> DELETE(string requestUri)
    {
        return await client.DeleteAsync(requestUri);
    }

}
