// The start of stubs/Player; filled as the parts it joins are built.
namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            System.Console.WriteLine("Player: not yet joined");
            return 1;
        }
    }
}
