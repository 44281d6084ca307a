using System.Collections.Generic;

namespace Obveza.VisualEnergy4.Definitions.Validation
{
    /// <summary>
    /// The checked points of one validation, in the order they were checked.
    /// </summary>
    public class ValidationSummary
    {
        private readonly List<ValidationTask> operations;

        public ValidationSummary(IEnumerable<ValidationTask> operations)
        {
            this.operations = new List<ValidationTask>(operations);
        }

        public List<ValidationTask> GetOperations()
        {
            return operations;
        }
    }
}
