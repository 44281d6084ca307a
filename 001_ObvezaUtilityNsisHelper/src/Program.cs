/*
 * Encrypts or decrypts a command-line value with a key and prints the result; exit code 1 and the
 * exception message signal failure.
 */
using System;
using System.Linq;
using Obveza.Utility.DotNet;

namespace Obveza.Utility.NsisHelper
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                ProgrammArgsHelper helper = new ProgrammArgsHelper(args);
                
                string key = helper.GetArgument("key", null);
                if (key == null)
                {
                    // Without a key, keyindex selects from PasswordCrypter.KEYS, clamped to 0..10:
                    // -3 gives 0 and 42 gives 10.
                    var index = Math.Min(Math.Max(helper.GetArgument("keyindex", 0), 0), 10);
                    key = PasswordCrypter.KEYS[index];
                }
                
                var value = helper.GetArgument("value", null);
                var action = helper.GetArgument("action", "encrypt");
                // Any other action prints nothing but still exits 0.
                if(action == "encrypt")
                {
                    Console.Write(PasswordCrypter.Encrypt(key, value));
                }
                else if (action == "decrypt")
                {
                    // Decrypt takes the value before the key, unlike Encrypt.
                    Console.Write(PasswordCrypter.Decrypt(value, key));
                }
                Environment.ExitCode = 0;
            }
            catch(Exception ex)
            {
                Environment.ExitCode = 1;
                Console.Write(ex.Message);
            }
        }
    }
}
