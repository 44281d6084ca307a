using System;
using System.IO;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// Tests that capture the console run alone, as other parts print to it.
    /// </summary>
    [CollectionDefinition("Console", DisableParallelization = true)]
    public class ConsoleCollection
    {
    }

    /// <summary>
    /// 001: the installer helper, run through its entry point as the installer starts it.
    /// </summary>
    [Collection("Console")]
    public class NsisHelperTests
    {
        private static Tuple<int, string> Run(params string[] args)
        {
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                System.Reflection.Assembly.Load("Obveza.Utility.NsisHelper").EntryPoint.Invoke(null, new object[] { args });
                return Tuple.Create(Environment.ExitCode, output.ToString());
            }
            finally
            {
                Console.SetOut(oldOut);
                Environment.ExitCode = 0;
            }
        }

        [Fact]
        public void EncryptThenDecryptGivesTheValueBack()
        {
            var encrypted = Run("action=encrypt", "keyindex=3", "value=geheim 1");
            Assert.Equal(0, encrypted.Item1);
            Assert.DoesNotContain("geheim", encrypted.Item2);
            Assert.DoesNotContain("\n", encrypted.Item2);

            Assert.Equal(Tuple.Create(0, "geheim 1"), Run("action=decrypt", "keyindex=3", "value=" + encrypted.Item2));
        }

        [Fact]
        public void KeyIndexIsClampedAndKeyOverridesIt()
        {
            string tooLarge = Run("action=encrypt", "keyindex=99", "value=geheim").Item2;
            Assert.Equal(Tuple.Create(0, "geheim"), Run("action=decrypt", "keyindex=10", "value=" + tooLarge));

            string own = Run("/action=encrypt", "-KEY=eigener Schlüssel", "keyindex=2", "value=geheim").Item2;
            Assert.Equal(Tuple.Create(0, "geheim"), Run("action=decrypt", "key=eigener Schlüssel", "value=" + own));
        }

        [Fact]
        public void ErrorsExitWithOneAndTheirMessage()
        {
            var badIndex = Run("action=encrypt", "keyindex=drei", "value=geheim");
            Assert.Equal(1, badIndex.Item1);
            Assert.NotEmpty(badIndex.Item2);
            Assert.Equal(1, Run("action=decrypt", "value=kein Base64").Item1);
            Assert.Equal(Tuple.Create(0, ""), Run("action=zeigen", "value=geheim"));
        }
    }
}
