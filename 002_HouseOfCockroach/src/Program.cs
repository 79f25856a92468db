/*
 * Entry point that runs Game1 and disposes it when Run returns.
 */
namespace House_Of_Cockroach
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
