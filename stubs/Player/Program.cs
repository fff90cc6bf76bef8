// Stand-in for Unity's player: the console start. GAME_SERVER_URL points the game at the server stand-in.
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            var game = new Game(string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/api" : url);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Console.Write(game.Command(line));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.GetBaseException().Message);
                }
                if (line.Trim() == "quit") break;
            }
            return 0;
        }
    }
}
