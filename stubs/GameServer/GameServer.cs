// Stand-in for the game's server connection: it keeps each request, in order, and prints it. It
// never answers; the server's replies are the screens' public handlers, which the host calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public static class GameServer
{
    public static readonly List<string> Requests = new List<string>();

    public static void Send(string request, params object[] values)
    {
        string line = request + "(" + string.Join(", ", values.Select(v => v is string ? "\"" + v + "\"" : Convert.ToString(v, CultureInfo.InvariantCulture))) + ")";
        Requests.Add(line);
        Console.WriteLine("server <- " + line);
    }
}
