using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    /// <summary>
    /// A calculation formula taken apart: its data sources "{meteringPointId;obisCode}" as terms,
    /// the formula with each source replaced by its parameter name, and a readable form.
    /// </summary>
    public class FormulaDetails
    {
        private static readonly Regex TermPattern =
            new Regex(@"\{[0-9a-zA-Z\-]{36}\;[0-9]{1,3}\-[0-9]{1,3}\:[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\*[0-9]{1,3}\}");

        public FormulaDetails()
        {
            Terms = new List<FormulaTerm>();
        }

        /// <summary>
        /// One term per distinct data source, named p0, p1 ... in order of first appearance.
        /// </summary>
        public FormulaDetails(string formula) : this()
        {
            HumanReadableFormula = formula;
            CSharpFormula = formula == null ? null : TermPattern.Replace(formula, match =>
            {
                var term = Terms.FirstOrDefault(x => x.Key == match.Value);
                if (term == null)
                {
                    term = new FormulaTerm { Key = match.Value, ParameterName = string.Format("p{0}", Terms.Count) };
                    Terms.Add(term);
                }
                return term.ParameterName;
            });
        }

        public List<FormulaTerm> Terms { get; set; }

        public string CSharpFormula { get; set; }

        public string HumanReadableFormula { get; set; }
    }
}
