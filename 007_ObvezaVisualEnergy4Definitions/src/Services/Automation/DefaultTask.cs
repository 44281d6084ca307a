/*
 * Identifies four built-in automation tasks by fixed numbers 0 to 3.
 */
namespace Obveza.VisualEnergy4.Definitions.Services.Automation
{
    public enum DefaultTask
    {
        CalculateValuesTask = 0,
        DeleteLogEntriesTask = 1,
        CreateReportsTask = 2,
        ValidateDataTask = 3
    }
}
