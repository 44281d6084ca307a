using Obveza.Utility.Obis;
using System;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Assigns an OBIS code to a user medium, with flags for cost centre, energy carrier and
    /// structural data assignment.
    /// </summary>
    public class ProjectObisOfUserMediumRules
    {
        public Guid Id { get; set; }
        /// <summary>
        /// ObisCode and Obis are separate properties. Nothing here keeps them in line with each
        /// other.
        /// </summary>
        public string ObisCode { get; set; }
        public Guid UserMediumId { get; set; }
        public bool CostCenterAssignment { get; set; }
        public bool EnergyBenefitAssignment { get; set; }

        /// <summary>
        /// Kennzeichnet Messstellen, die auf Anlagenebene bei der Strukturdatenberechnung berücksichtigt werden sollen,
        /// um wertmäßige Zwischenzähler-Abhängigkeiten zu vermeiden. Parameter wird für das Umwertungsreporting bei
        /// der Kostenstellen- und Energieträgerzuordnung nicht herangezogen.
        /// </summary>
        public bool StructuralDataCalculationAssignment { get; set; }
        /// <summary>
        /// Sort position among the rules of a medium.
        /// </summary>
        public int Ordinal { get; set; }
        public Obveza.Utility.Obis.ObisCode Obis { get; set; }

        public ProjectUserMediums UserMedium { get; set; }
    }
}
