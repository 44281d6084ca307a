// Stands in for SQL Server's handling of text statements (SQL batches and sp_executesql): the statements
// the program sends are recognised by their normalised text; anything else is a syntax error.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace StandIn.SqlServer
{
    static class TextStatements
    {
        /// <summary>Normalised statement text -> what it does, for statements that fit none of the shapes that
        /// Procedures.Statement runs (the project data's statements all do).</summary>
        static readonly Dictionary<string, Action<Call>> Statements = new Dictionary<string, Action<Call>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>One blank for every run of white space, none at either end, no trailing semicolon.</summary>
        public static string Normalise(string text) => Regex.Replace(text ?? "", @"\s+", " ").Trim().TrimEnd(';').Trim();

        public static void Run(Call c)
        {
            if (!Statements.TryGetValue(c.Name, out Action<Call> run) && !Procedures.Statement(c))
                throw new SqlError(102, "Incorrect syntax near '" + (c.Name.Length > 40 ? c.Name.Substring(0, 40) : c.Name) + "'.");
            run?.Invoke(c);
        }
    }
}
