// Time server replacement (small working replacement): the server that daily sign-in asks for today's
// date. Answers GET /cgi-bin/gts/time5a.pr with "0=" and the milliseconds since 1970 UTC, on a loopback port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
    static int port;

    /// <summary>Starts the server once in this process and returns its port.</summary>
    public static int Start()
    {
        if (port != 0) return port;
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(() =>
        {
            while (true)
            {
                using var client = listener.AcceptTcpClient();
                try { Answer(client.GetStream()); } catch (IOException) { }
            }
        }) { IsBackground = true }.Start();
        return port;
    }

    static void Answer(NetworkStream stream)
    {
        var reader = new StreamReader(stream, Encoding.ASCII);
        string request = reader.ReadLine() ?? "";
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        string path = request.Split(' ').Length > 1 ? request.Split(' ')[1].Split('?')[0] : "";
        bool ok = request.StartsWith("GET ") && path == "/cgi-bin/gts/time5a.pr";
        string body = ok ? "0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() : "not found";
        string head = "HTTP/1.1 " + (ok ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: "
            + body.Length + "\r\nConnection: close\r\n\r\n";
        byte[] bytes = Encoding.ASCII.GetBytes(head + body);
        stream.Write(bytes, 0, bytes.Length);
    }
}
