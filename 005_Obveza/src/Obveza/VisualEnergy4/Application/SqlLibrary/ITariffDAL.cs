using System;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Tariff;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Contracts and their metering-point assignments, tariff models with their tariffs, and time
    /// lists with their items. Every entity follows the same CRUD pattern.
    /// </summary>
    public interface ITariffDAL
    {
        #region Contract
        /// <summary>
        /// Contract (update)
        /// </summary>
        /// <param name="contract"></param>
        /// <returns></returns>
        bool UpdateContract(Contract contract);
        /// <summary>
        /// Contract (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteContract(Guid guid);
        /// <summary>
        /// Contract (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        Contract GetContract(Guid guid);
        /// <summary>
        /// get all Contracts
        /// </summary>
        /// <returns></returns>
        Contract[] GetContracts();
        /// <summary>
        /// get Contracts with given ObisGroupA
        /// </summary>
        /// <param name="obisGroupA">ObisGroupA</param>
        /// <returns>Contract[]</returns>
        Contract[] GetContractsOfObisGroupA(ObisGroupA obisGroupA);
        /// <summary>
        /// get Contracts of Energy Supplier
        /// </summary>
        /// <param name="energySupplierGuid">Energy Supplier</param>
        /// <returns>Contract[]</returns>
        Contract[] GetContractsOfEnergySupplier(Guid energySupplierGuid);
        #endregion

        #region Contract Assignment
        /// <summary>
        /// contract assignment (update)
        /// </summary>
        /// <param name="contractAssignment"></param>
        /// <returns></returns>
        bool UpdateContractAssignment(ContractAssignment contractAssignment);
        /// <summary>
        /// contract assignment (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteContractAssignment(Guid guid);
        /// <summary>
        /// contract assignment (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        ContractAssignment GetContractAssignment(Guid guid);
        /// <summary>
        /// get all contract assignments
        /// </summary>
        /// <returns></returns>
        ContractAssignment[] GetContractAssignments();
        /// <summary>
        /// get the contract assignments of the given meteringPoint
        /// </summary>
        /// <param name="meteringPointGuid">guid of the metering point</param>
        /// <returns>contract assignments</returns>
        ContractAssignment[] GetContractAssignmentsOfMeteringPoint(Guid meteringPointGuid);
        /// <summary>
        /// get the contract assignments of the given contract
        /// </summary>
        /// <param name="contractID">guid of the contract</param>
        /// <returns>contract assignments</returns>
        ContractAssignment[] GetContractAssignmentsOfContract(Guid contractID);
        #endregion

        #region TariffModel
        /// <summary>
        /// TariffModel (update)
        /// </summary>
        /// <param name="tariffModel"></param>
        /// <returns></returns>
        bool UpdateTariffModel(TariffModel tariffModel);
        /// <summary>
        /// TariffModel (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteTariffModel(Guid guid);
        /// <summary>
        /// TariffModel (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        TariffModel GetTariffModel(Guid guid);
        /// <summary>
        /// get all TariffModels
        /// </summary>
        /// <returns></returns>
        TariffModel[] GetTariffModels();

        /// <summary>
        /// tariff (update)
        /// </summary>
        /// <param name="tariff"></param>
        /// <returns></returns>
        bool UpdateTariff(Tariff tariff);
        /// <summary>
        /// tariff (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteTariff(Guid guid);
        /// <summary>
        /// tariff (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        Tariff GetTariff(Guid guid);
        /// <summary>
        /// get all tariffs
        /// </summary>
        /// <returns></returns>
        Tariff[] GetTariffs();
        /// <summary>
        /// get the tariffs of the given TariffModel
        /// </summary>
        /// <param name="tariffModelID">guid of the tariffModel</param>
        /// <returns>tariffs</returns>
        Tariff[] GetTariffsOfTariffModel(Guid tariffModelID);
        #endregion

        #region TimeList
        /// <summary>
        /// time list (update)
        /// </summary>
        /// <param name="timeList"></param>
        /// <returns></returns>
        bool UpdateTimeList(TimeList timeList);
        /// <summary>
        /// time list (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteTimeList(Guid guid);
        /// <summary>
        /// time list (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        TimeList GetTimeList(Guid guid);
        /// <summary>
        /// get all time lists
        /// </summary>
        /// <returns></returns>
        TimeList[] GetTimeLists();

        /// <summary>
        /// time list item (update)
        /// </summary>
        /// <param name="timeListItem"></param>
        /// <returns></returns>
        bool UpdateTimeListItem(TimeListItem timeListItem);
        /// <summary>
        /// time list item (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteTimeListItem(Guid guid);
        /// <summary>
        /// time list item (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        TimeListItem GetTimeListItem(Guid guid);
        /// <summary>
        /// get all items
        /// </summary>
        /// <returns></returns>
        TimeListItem[] GetTimeListItems();
        /// <summary>
        /// get the items of the tim list
        /// </summary>
        /// <param name="timeListID"></param>
        /// <returns></returns>
        TimeListItem[] GetTimeListItemsOfTimeList(Guid timeListID);
        #endregion

    }
}
