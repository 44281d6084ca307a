using System;
using System.Collections.Generic;
using System.Globalization;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Reads program arguments of the form name=value. A leading "/", "-" or "--" is allowed,
    /// names are case-insensitive, and the value is everything after the first "=", so Base64
    /// text ending in "=" stays whole. Quote a value that holds spaces.
    /// </summary>
    public class ProgrammArgsHelper
    {
        private readonly Dictionary<string, string> arguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ProgrammArgsHelper(string[] args)
        {
            foreach (string arg in args)
            {
                int separator = arg.IndexOf('=');
                if (separator <= 0)
                    continue;
                arguments[arg.Substring(0, separator).TrimStart('/', '-')] = arg.Substring(separator + 1);
            }
        }

        /// <summary>
        /// The value of the argument, or defaultValue when it is not given.
        /// </summary>
        public string GetArgument(string name, string defaultValue)
        {
            string value;
            return arguments.TryGetValue(name, out value) ? value : defaultValue;
        }

        /// <summary>
        /// The integer value of the argument, or defaultValue when it is not given. A value that
        /// is not an integer throws a FormatException.
        /// </summary>
        public int GetArgument(string name, int defaultValue)
        {
            string value = GetArgument(name, null);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
