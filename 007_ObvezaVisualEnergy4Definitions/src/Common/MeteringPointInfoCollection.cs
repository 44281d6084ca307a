namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System.Collections.Generic;

    public class MeteringPointInfoCollection : List<MeteringPoint>
    {
        #region Methods

        /// <summary>
        /// Returns true at the first input point with the given condition and connector type. An
        /// empty list gives false.
        /// </summary>
        public bool HasInputsOfConnectorType(MeteringPointCondition condition, ConnectorType connectorType)
        {
            foreach (var mp in this)
            {
                if (mp.PaintObjectType == PaintObjectType.Input && mp.ConnectorType == connectorType && mp.Condition == condition) return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first output point with the given condition and connector type. An
        /// empty list gives false.
        /// </summary>
        public bool HasOutputsOfConnectorType(MeteringPointCondition condition, ConnectorType connectorType)
        {
            foreach (var mp in this)
            {
                if (mp.PaintObjectType == PaintObjectType.Output && mp.ConnectorType == connectorType && mp.Condition == condition) return true;
            }

            return false;
        }
        #endregion
    }
}
