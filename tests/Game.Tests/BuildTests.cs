using Xunit;

namespace Game.Tests
{
    public class BuildTests
    {
        // The log helper of TitanUtil formats its lines through the engine's console.
        [Fact]
        public void TitanLogWritesThroughTheEngineLog()
        {
            var w = new System.IO.StringWriter();
            var old = System.Console.Out;
            System.Console.SetOut(w);
            try { TitanUtil.Log.Info("hello {0}", 7); } finally { System.Console.SetOut(old); }
            Assert.Contains("hello 7", w.ToString());
        }
    }
}
