// Stand-in for the game server: accepts WebSocket clients and sends each line typed on its
// standard input to every connected client as a text message.
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;

var app = WebApplication.Create(args);
var clients = new ConcurrentDictionary<WebSocket, bool>();
app.UseWebSockets();
app.Run(async context =>
{
    if (!context.WebSockets.IsWebSocketRequest)
    {
        context.Response.StatusCode = StatusCodes.Status400BadRequest;
        return;
    }
    using var socket = await context.WebSockets.AcceptWebSocketAsync();
    clients[socket] = true;
    Console.WriteLine("Client connected.");
    try
    {
        // Reads until the client closes; the clients only listen.
        var buffer = new byte[1024];
        while ((await socket.ReceiveAsync(buffer, CancellationToken.None)).MessageType != WebSocketMessageType.Close) { }
    }
    catch (WebSocketException) { }
    clients.TryRemove(socket, out _);
});
_ = Task.Run(async () =>
{
    string? line;
    while ((line = Console.ReadLine()) != null)
    {
        foreach (var socket in clients.Keys)
        {
            try
            {
                await socket.SendAsync(Encoding.UTF8.GetBytes(line), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException) { }
        }
    }
});
app.Run();
