/*
 * Declares data access for per-user session data: reading it, checking that it exists, storing,
 * backing up and deleting it, keeping a hash value and a device status for each user name, and
 * asking whether a metering point may be edited.
 */
using Obveza.VisualEnergy4.Definitions.Mobile;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public interface IEnergyMeterReadingDAL
    {
        SessionData ReadSessionData(string userName);
        bool SessionDataExists(string userName);
        bool StoreSessionData(SessionData sessionData);
        bool BackupSessionData(SessionData sessionData, string backupName);
        void StoreSessionDataHashValue(SessionData sessionData);
		void StoreSessionDataHashValue(string userName, string jsonText);
		void StoreSessionDataHashValue(string userName, int hashValue);
		bool StoreSessionDataStatus(string userName, DeviceStatus status);
        bool DeleteSessionData(string userName);
        int ReadSessionDataHashValue(string userName);
        DeviceStatus ReadSessionDataStatus(string userName);
		bool MayEditMeteringPoint(string identification);
	}
}
