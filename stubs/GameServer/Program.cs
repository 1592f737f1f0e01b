// The start of stubs/GameServer; filled as the parts it joins are built.
namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            System.Console.WriteLine("GameServer: not yet joined");
            return 1;
        }
    }
}
