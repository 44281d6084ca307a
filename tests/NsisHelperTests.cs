using System;
using System.IO;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 001: the installer helper, run through its entry point as the installer starts it.
    /// </summary>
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
    }
}
