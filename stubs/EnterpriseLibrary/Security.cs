// Stands in for the Enterprise Library Security Application Block
// (Microsoft.Practices.EnterpriseLibrary.Security): the rule provider that 007's SecuredBase calls.
// It evaluates the rules that 007's SecurityManager writes:
//   rule := term { OR term }
//   term := ( rule ) | R:name | I:name        (R: a role, I: an identity; prefixes in either case)
//   name := "any text but a quote" | text up to a space or parenthesis
using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace Microsoft.Practices.EnterpriseLibrary.Security
{
    public interface IAuthorizationRule
    {
        string Name { get; }
        string Expression { get; }
    }

    public class AuthorizationRule : IAuthorizationRule
    {
        public AuthorizationRule(string name, string expression)
        {
            Name = name;
            Expression = expression;
        }

        public string Name { get; private set; }
        public string Expression { get; private set; }
    }

    public class AuthorizationRuleProvider
    {
        private readonly IDictionary<string, IAuthorizationRule> rules;

        public AuthorizationRuleProvider(IDictionary<string, IAuthorizationRule> rules)
        {
            this.rules = rules;
        }

        /// <summary>
        /// True if the principal satisfies the named rule; a rule that breaks the grammar throws
        /// FormatException.
        /// </summary>
        public bool Authorize(IPrincipal principal, string ruleName)
        {
            return new RuleEvaluator(rules[ruleName].Expression, principal).Evaluate();
        }

        private class RuleEvaluator
        {
            private readonly string text;
            private readonly IPrincipal principal;
            private int position;

            public RuleEvaluator(string text, IPrincipal principal)
            {
                this.text = text;
                this.principal = principal;
            }

            public bool Evaluate()
            {
                bool result = Rule();
                SkipSpaces();
                if (position < text.Length)
                    throw Error();
                return result;
            }

            private bool Rule()
            {
                bool result = Term();
                while (Or())
                {
                    // Every term is read, so a broken rule fails whatever the principal holds.
                    result = Term() | result;
                }
                return result;
            }

            private bool Term()
            {
                SkipSpaces();
                if (position < text.Length && text[position] == '(')
                {
                    position++;
                    bool result = Rule();
                    SkipSpaces();
                    if (position >= text.Length || text[position] != ')')
                        throw Error();
                    position++;
                    return result;
                }
                if (position + 1 < text.Length && text[position + 1] == ':')
                {
                    char kind = char.ToUpperInvariant(text[position]);
                    position += 2;
                    string name = Name();
                    if (kind == 'R')
                        return principal.IsInRole(name);
                    if (kind == 'I')
                        return string.Equals(principal.Identity.Name, name, StringComparison.OrdinalIgnoreCase);
                }
                throw Error();
            }

            private string Name()
            {
                int start = position;
                if (position < text.Length && text[position] == '"')
                {
                    int end = text.IndexOf('"', position + 1);
                    if (end < 0)
                        throw Error();
                    position = end + 1;
                    return text.Substring(start + 1, end - start - 1);
                }
                while (position < text.Length && !char.IsWhiteSpace(text[position]) && text[position] != '(' && text[position] != ')')
                    position++;
                if (position == start)
                    throw Error();
                return text.Substring(start, position - start);
            }

            private bool Or()
            {
                SkipSpaces();
                bool or = position + 2 < text.Length
                    && string.Compare(text, position, "OR", 0, 2, StringComparison.OrdinalIgnoreCase) == 0
                    && (char.IsWhiteSpace(text[position + 2]) || text[position + 2] == '(');
                if (or)
                    position += 2;
                return or;
            }

            private void SkipSpaces()
            {
                while (position < text.Length && char.IsWhiteSpace(text[position]))
                    position++;
            }

            private FormatException Error()
            {
                return new FormatException("The authorization rule \"" + text + "\" is not valid at position " + position + ".");
            }
        }
    }
}
