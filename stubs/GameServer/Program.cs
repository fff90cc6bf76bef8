// Stand-in for the game's server process: starts Server on GAME_SERVER_PORT (default 5080).
using System;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 5080;
            string setting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!string.IsNullOrEmpty(setting) && !int.TryParse(setting, out port))
            {
                Console.Error.WriteLine("GAME_SERVER_PORT is not a number: " + setting);
                return 1;
            }

            using (var server = new Server(port))
            {
                server.Start();
                Console.WriteLine(server.BaseUrl);
                // Runs until standard input closes (or the process is killed).
                while (Console.In.ReadLine() != null)
                {
                }
            }
            return 0;
        }
    }
}
