using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// Builds and parses rule strings such as I:["a"] OR R:["g"]. SplitUsers and SplitRoles recover
    /// an id only if it contains no double quote.
    /// </summary>
    public static class AccessRule
    {
        /// <summary>
        /// A user id specifier in an access rule string ist indicated by ' I' at the beginning of the user id specifier.
        /// A role id specifier in an access rule string ist indicated by ' R' at the beginning of the role id specifier.
        /// Entries are separated by ' OR'    
        /// Example: I:["user2"] OR R:["guests"]
        /// </summary>
        public static string Combine(IEnumerable<string> userIds, IEnumerable<string> roleIds)
        {
            // User entries always come before role entries, and two empty inputs give an empty
            // string. For example, users {"a","b"} and roles {"g"} give I:["a"] OR I:["b"] OR
            // R:["g"].
            List<string> rules = new List<string>();
            if (userIds.Count() > 0) rules.Add(AccessRule.CombineUsers(userIds));
            if (roleIds.Count() > 0) rules.Add(AccessRule.CombineRoles(roleIds));
            return String.Join(" OR ", rules);
        }

        public static string CombineUsers(IEnumerable<string> userIds)
        {
            var users = userIds.Select(x => "I:[\"" + x + "\"]");
            return String.Join(" OR ", users);
        }

        public static string CombineRoles(IEnumerable<string> roleIds)
        {
            var users = roleIds.Select(x => "R:[\"" + x + "\"]");
            return String.Join(" OR ", users);
        }

        public static IEnumerable<string> SplitUsers(string rule)
        {
            Regex regex = new Regex(@"I:\[""([^""]*)""]");
            
            List<Match> matches = new List<Match>();
            // Ids come back in order of appearance, and duplicates are kept. A rule without
            // matching entries yields an empty list.
            foreach (Match match in regex.Matches(rule))
            {
                matches.Add(match);
            }
            
            return matches.Select(x => x.Groups[1].Value).ToList();
        }

        public static IEnumerable<string> SplitRoles(string rule)
        {
            Regex regex = new Regex(@"R:\[""([^""]*)""]");
            
            List<Match> matches = new List<Match>();
            foreach (Match match in regex.Matches(rule))
            {
                matches.Add(match);
            }
            
            return matches.Select(x => x.Groups[1].Value).ToList();
        }
    }
}
