using System;
using System.Data;
using System.Linq;
using Obveza.DataWarehouse.Events;
using Obveza.Utility.MeteringCode;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 005: the measured data of ReadProfileManager, the events of EventDataManager and the start of
    /// DatabaseWatcher against the database stand-in (a fresh VE4 catalog per test; the login and the
    /// config's VE4 come from the program database).
    /// </summary>
    [Collection("Program database")]
    public class ReadProfileManagerTests : IDisposable
    {
        private static readonly ObisCode Counter = new ObisCode { GroupA = 1, GroupB = 1, GroupC = 1, GroupD = 8, GroupE = 0, GroupF = 255, Type = ObisCodeType.EnergyCounter };
        private static readonly DateTime Day = new DateTime(2026, 3, 1);
        private readonly OwnDatabase database = new OwnDatabase();
        private readonly IAppContext login;
        private readonly ProjectManager projects;
        private readonly ReadProfileManager profiles;

        static ReadProfileManagerTests()
        {
            // No OBIS database here: the first parse of a process fails (it loads the obsolete
            // codes), so it is made before the data layer parses the codes it stores.
            ObisCode.CreateCode("0-0:0.0");
        }

        public ReadProfileManagerTests()
        {
            login = ProgramDatabase.Login();
            projects = new ProjectManager(login, database.ConnectionString);
            profiles = new ReadProfileManager(login, database.ConnectionString, projects);
        }

        public void Dispose()
        {
            database.Dispose();
        }

        /// <summary>A metering point with the counter's code registered, as the program's dialogs register it.</summary>
        private Guid NewMeteringPoint()
        {
            Guid meteringPoint = Guid.NewGuid();
            projects.UpdateObisCodeOfMeteringPoint(new ObisCodeOfMeteringPoint { MeteringPointGuid = meteringPoint, ObisCode = Counter.Code });
            return meteringPoint;
        }

        /// <summary>Readings at the given hours of the day, status valid.</summary>
        private static DataTable Readings(params (int Hour, decimal Value)[] readings)
        {
            DataTable table = LoadProfileValidator.CreateDataTable();
            foreach (var (hour, value) in readings)
                table.Rows.Add(new object[] { Day.AddHours(hour), DBNull.Value, value, "V" });
            return table;
        }

        private DataTable Read(Guid meteringPoint, bool byValue = false)
        {
            return profiles.ReadData(meteringPoint, "Zähler", Counter, Day, Day.AddDays(1), byValue, byValue, false, false, false, false);
        }

        [Fact]
        public void MeasuredDataIsWrittenReadAggregatedAndDeleted()
        {
            Guid meteringPoint = NewMeteringPoint();
            Assert.True(profiles.WriteData(meteringPoint, Readings((1, 10.5m), (2, 12.25m), (3, 13m)), Counter));

            Assert.Equal(new[] { 10.5m, 12.25m, 13m }, Read(meteringPoint).Rows.Cast<DataRow>().Select(r => (decimal)r["Value"]));
            Assert.Equal(new[] { 13m, 12.25m, 10.5m }, Read(meteringPoint, true).Rows.Cast<DataRow>().Select(r => (decimal)r["Value"]));
            Assert.Equal("1-1:1.8.0*255", profiles.ReadObisCodes(meteringPoint).Single());

            Assert.True(profiles.ReadAggregateValues(meteringPoint, Counter, Day, Day.AddDays(1), out decimal min, out decimal max, out decimal avg, out decimal sum, out int count));
            Assert.Equal((10.5m, 13m, 35.75m, 3), (min, max, sum, count));
            Assert.Equal(35.75m / 3, avg, 3);
            Assert.True(profiles.ReadMaxValue(meteringPoint, Counter, Day, Day.AddDays(1), false, out decimal highest, out char status));
            Assert.Equal((13m, 'V'), (highest, status));
            Assert.Equal(Day.AddHours(2), profiles.ReadTimeStampOfValue(meteringPoint, Counter, Day, Day.AddDays(1), 12.25m));
            Assert.True(profiles.ReadDates(meteringPoint, Counter, out DateTime first, out DateTime last));
            Assert.Equal((Day.AddHours(1), Day.AddHours(3)), (first, last));

            // A second write replaces the readings of its time range only.
            Assert.True(profiles.WriteData(meteringPoint, Readings((3, 20m), (4, 21m)), Counter));
            Assert.Equal(new[] { 10.5m, 12.25m, 20m, 21m }, Read(meteringPoint).Rows.Cast<DataRow>().Select(r => (decimal)r["Value"]));

            Assert.Equal(2, profiles.ChangeData(meteringPoint, Counter, Day, Day.AddHours(2), 2m));
            Assert.Equal(3, profiles.DeleteData(meteringPoint, Counter, Day.AddHours(2), Day.AddDays(1)));
            Assert.Equal(21m, (decimal)Read(meteringPoint).Rows.Cast<DataRow>().Single()["Value"]);
        }

        [Fact]
        public void UpdateDataChangesTheKnownRowsAndAddsTheNewOnes()
        {
            Guid meteringPoint = NewMeteringPoint();
            Assert.True(profiles.WriteData(meteringPoint, Readings((1, 10m), (2, 11m)), Counter));

            DataTable table = Read(meteringPoint);
            table.Rows[1]["Value"] = 15.5m;
            table.Rows[1]["Status"] = "E";
            DataRow added = table.Rows.Add();
            added["ID"] = 0L;
            added["TimeStamp"] = Day.AddHours(3);
            added["Value"] = 16m;
            added["Status"] = "V";
            Assert.Equal(3, profiles.UpdateData(meteringPoint, table, Counter));

            DataTable read = Read(meteringPoint);
            Assert.Equal(new[] { "10.000 V", "15.500 E", "16.000 V" }, read.Rows.Cast<DataRow>().Select(r => r["Value"] + " " + r["Status"]));
            // The scratch table is gone, so the next update starts afresh.
            Assert.Equal(1, profiles.UpdateData(meteringPoint, Read(meteringPoint).AsEnumerable().Take(1).CopyToDataTable(), Counter));
        }

        [Fact]
        public void AFormulaThatFailsToParseLeavesTheThreadCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(0, profiles.CreateFormulaData("(2 *", new DataTable[0], Day, Day.AddHours(1), new ObisCode { GroupA = 1, GroupB = 1, GroupC = 1, GroupD = 5, GroupE = 0, GroupF = 255, PeriodLength = 15 }).Rows.Count);
                Assert.Equal("de-DE", System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheDatabaseWatcherFindsNoServiceBroker()
        {
            // The watcher reads the config's VE4 database; the stand-in has no query notifications.
            DatabaseWatcher.Start();
            Assert.False(DatabaseWatcher.IsListening);
            Assert.Contains("Service Broker", DatabaseWatcher.LastError);
        }

        [Fact]
        public void EventsAreStoredReadAndPurged()
        {
            var events = new EventDataManager(login, database.ConnectionString, false);
            var rows = new EventDataRowCollection
            {
                new EventDataRow { TimeStamp = Day, DeviceEventID = 7, Source = "Zähler 1", ItemID = "DE0001", Hints = "", Value = "Stromausfall" },
                new EventDataRow { TimeStamp = Day.AddDays(2), DeviceEventID = 8, Source = "Zähler 1", ItemID = "DE0001", Hints = "", Value = "Wiederkehr" },
            };
            Assert.Equal(2, events.UpdateData(rows));
            Assert.Equal(new[] { "Stromausfall", "Wiederkehr" }, events.ReadData().Cast<EventDataRow>().Select(e => e.Value));

            // Events older than the date are removed.
            Assert.Equal(1, events.DeleteData(Day.AddDays(1)));
            Assert.Equal(8, events.ReadData().Cast<EventDataRow>().Single().DeviceEventID);
        }
    }
}
