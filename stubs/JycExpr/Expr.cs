// Stands in for the Jyc.Expr expression evaluator (not served by any registry): Parser, Evaluator,
// ParameterVariableHolder and Parameter as 005 calls them. The formulas are C# expressions over
// named parameters and System.Math; CodingSeb.ExpressionEvaluator does the evaluation.
using System;
using System.Collections.Generic;
using CodingSeb.ExpressionEvaluator;

namespace Jyc.Expr
{
    /// <summary>
    /// A formula that parsed.
    /// </summary>
    public class ExpressionTree
    {
        internal ExpressionTree(string text)
        {
            Text = text;
        }

        internal string Text { get; }
    }

    /// <summary>
    /// Thrown for a formula that is no valid expression.
    /// </summary>
    public class ParserException : Exception
    {
        public ParserException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class Parser
    {
        /// <summary>
        /// Checks the syntax by evaluating the formula with every name it uses taken as 0.
        /// </summary>
        public ExpressionTree Parse(string text)
        {
            var evaluator = new ExpressionEvaluator { OptionCaseSensitiveEvaluationActive = true };
            evaluator.EvaluateVariable += (sender, e) =>
            {
                if (e.Name != "Math") e.Value = 0d;
            };
            try
            {
                evaluator.Evaluate(text);
            }
            catch (Exception ex) when (!(ex is DivideByZeroException))
            {
                throw new ParserException(ex.Message, ex);
            }
            return new ExpressionTree(text);
        }
    }

    public class Parameter
    {
        public Parameter(Type type)
        {
        }

        public Parameter(object instance)
        {
            Value = instance;
        }

        public object Value { get; set; }
    }

    public class ParameterVariableHolder
    {
        public Dictionary<string, Parameter> Parameters { get; } = new Dictionary<string, Parameter>();
    }

    public class Evaluator
    {
        public ParameterVariableHolder VariableHolder { get; set; }

        /// <summary>
        /// Evaluates the formula with the current parameter values; System.Math is known to the
        /// evaluator by its name.
        /// </summary>
        public object Eval(ExpressionTree tree)
        {
            var evaluator = new ExpressionEvaluator { OptionCaseSensitiveEvaluationActive = true };
            if (VariableHolder != null)
            {
                foreach (var parameter in VariableHolder.Parameters)
                {
                    if (parameter.Value.Value != null)
                        evaluator.Variables[parameter.Key] = parameter.Value.Value;
                }
            }
            return evaluator.Evaluate(tree.Text);
        }
    }
}
