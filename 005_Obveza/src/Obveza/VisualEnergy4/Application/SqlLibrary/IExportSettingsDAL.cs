using Obveza.VisualEnergy4.Definitions.Export;
using System;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Reads and writes export settings per project. Each getter returns null when the
    /// corresponding entry does not exist, so callers must check for null before use.
    /// </summary>
    public interface IExportSettingsDAL
    {
        /// <summary>
        /// get settings for cost center, null if cost center doesn't exist
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        CostCenterExportSettings GetCostCenterExportSettings(Guid projectGuid);
        /// <summary>
        /// update cost center export settings
        /// </summary>
        /// <param name="settings"></param>
        void UpdateCostCenterExportSettings(CostCenterExportSettings settings);

        /// <summary>
        /// get energy benefit settings, null if benefit doesn't exist
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        EnergyBenefitExportSettings GetEnergyBenefitExportSettings(Guid projectGuid);
		/// <summary>
		/// update energy benefit export settings
		/// </summary>
		/// <param name="settings"></param>
		void UpdateEnergyBenefitExportSettings(EnergyBenefitExportSettings settings);
	}
}
