using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.LoadProfile;
using System;
using System.Collections.Generic;
using System.Data;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Load profiles, load profile models, their assignments to profiles and their assignments to
    /// metering points. Each entity has the same update, delete, get-by-GUID and get-all set.
    /// </summary>
    public interface ILoadProfileDAL
    {
        /// <summary>
        /// LoadProfile (update)
        /// </summary>
        /// <param name="loadProfile"></param>
        /// <returns></returns>
        bool UpdateLoadProfile(LoadProfile loadProfile);
        /// <summary>
        /// LoadProfile (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteLoadProfile(Guid guid);
        /// <summary>
        /// LoadProfile (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        LoadProfile GetLoadProfile(Guid guid);
        /// <summary>
        /// get all LoadProfiles
        /// </summary>
        /// <returns></returns>
        LoadProfile[] GetLoadProfiles();
        /// <summary>
        /// get LoadProfiles with given ObisGroupA
        /// </summary>
        /// <param name="obisGroupA">ObisGroupA</param>
        /// <returns>LoadProfile[]</returns>
        LoadProfile[] GetLoadProfilesOfObisGroupA(ObisGroupA obisGroupA);

        /// <summary>
        /// LoadProfileModel (update)
        /// </summary>
        /// <param name="loadProfileList"></param>
        /// <returns></returns>
        bool UpdateLoadProfileModel(LoadProfileModel loadProfileList);
        /// <summary>
        /// LoadProfileModel (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteLoadProfileModel(Guid guid);
        /// <summary>
        /// LoadProfileModel (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        LoadProfileModel GetLoadProfileModel(Guid guid);
        /// <summary>
        /// get all LoadProfileModels
        /// </summary>
        /// <returns></returns>
        LoadProfileModel[] GetLoadProfileModels();

        /// <summary>
        /// LoadProfileAssignment (update)
        /// </summary>
        /// <param name="loadProfileAssignment"></param>
        /// <returns></returns>
        bool UpdateLoadProfileAssignment(LoadProfileAssignment loadProfileAssignment);
        /// <summary>
        /// Load Profile (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteLoadProfileAssignment(Guid guid);
        /// <summary>
        /// Load Profile (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        LoadProfileAssignment GetLoadProfileAssignment(Guid guid);
        /// <summary>
        /// Load Profile all
        /// </summary>
        /// <returns></returns>
        LoadProfileAssignment[] GetLoadProfileAssignments();
        /// <summary>
        /// get the LoadProfileAssignment of the LoadProfileModel
        /// </summary>
        /// <param name="listGuid">guid of the LoadProfileMOdel</param>
        /// <returns></returns>
        LoadProfileAssignment[] GetLoadProfileAssignmentsOfModel(Guid listGuid);


        /// <summary>
        /// LoadProfileModelAssignment (update)
        /// </summary>
        /// <param name="loadProfileListAssignment"></param>
        /// <returns></returns>
        bool UpdateLoadProfileModelAssignment(LoadProfileModelAssignment loadProfileListAssignment);
        /// <summary>
        /// Load Profile (delete)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteLoadProfileModelAssignment(Guid guid);
        /// <summary>
        /// Load Profile (select)
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        LoadProfileModelAssignment GetLoadProfileModelAssignment(Guid guid);
        /// <summary>
        /// Load Profile all
        /// </summary>
        /// <returns></returns>
        LoadProfileModelAssignment[] GetLoadProfileModelAssignments();
        /// <summary>
        /// get the LoadProfileModelAssignments of the metering point
        /// </summary>
        /// <param name="meteringpointID">guid of the metering point</param>
        /// <returns></returns>
        LoadProfileModelAssignment[] GetLoadProfileModelAssignmentsOfMeteringPoint(Guid meteringpointID);

        /// <summary>
        /// get energy data of meteringPoint grouped by obis code
        /// </summary>
        /// <param name="meteringPointID">MeteringPointID</param>
        /// <param name="firstDate">first date</param>
        /// <param name="lastDate">last date</param>
        /// <returns>dictionary obis and data rows</returns>
        Dictionary<ObisCode, DataTable> CreateData(string meteringPointID, DateTime firstDate, DateTime lastDate);
    }
}
