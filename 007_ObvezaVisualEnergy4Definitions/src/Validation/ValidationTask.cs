namespace Obveza.VisualEnergy4.Definitions.Validation
{
    /// <summary>
    /// One checked point of a validation: what was checked, its result, the message and the
    /// object it belongs to.
    /// </summary>
    public class ValidationTask
    {
        public ValidationTask(string validationKey, ValidationResults result, string innerText, string parentName)
        {
            ValidationKey = validationKey;
            Result = result;
            InnerText = innerText;
            ParentName = parentName;
        }

        public string ValidationKey { get; }

        public ValidationResults Result { get; }

        public string InnerText { get; }

        public string ParentName { get; }
    }
}
