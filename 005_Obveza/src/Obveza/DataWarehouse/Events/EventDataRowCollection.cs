using System.Collections.Generic;

namespace Obveza.DataWarehouse.Events
{
    /// <summary>
    /// Events in the order they were read or are to be stored.
    /// </summary>
    public class EventDataRowCollection : List<EventDataRow>
    {
    }
}
