/*
 * Rebuilds the summary formulas stored on system metering points, at two levels: one distributing
 * plant, and a whole distribution plan made of plants. Plant-level formulas add up the plant's own
 * input, feeding, output and consumption points, and its difference is the sum of inputs minus the
 * sum of outputs. Plan-level formulas add up the plants' own system sum points, so the plant
 * formulas they reference come from UpdateFormulasOfDistributingPlant. Each formula string comes
 * from BuildFormula, is expanded by GetFormulaDetails into C# and human-readable forms, and is
 * saved through storeMeteringPoint. The remaining methods format UTC times in a location's time
 * zone and read used OBIS codes and user permission rows through stored procedures.
 */
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Workflow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager:
        ManagerBase,
        IEnergyMeterReadingDAL,
        ITariffDAL,
        IFileInfoDAL,
        ILoadProfileDAL,
        IExportSettingsDAL
    {
        /// <summary>
        /// A static lock, so it is shared by every ProjectManager instance; here it serialises the
        /// loop that reads the plants of a distribution plan.
        /// </summary>
        static object syncRoot = new object();

        #region IEnergyMeterReadingDAL Members

        /// <summary>
        /// Updates the formula of a distribution plan.
        /// </summary>
        /// <param name="planID">The plan ID.</param>
        public void UpdateFormulasOfDistributionPlan(Guid planID)
        {
            // FirstOrDefault yields null when the plan has no system point of a type, and every
            // result is later assigned to without a null check, so the plan needs one system point
            // of each of the five types.
            var sysMeteringPoints = GetSystemMeteringPointsOfDistributionPlan(planID);

            var sumOfInputs = sysMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfInputs);
            var sumOfExternalFeedings = sysMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);
            var sumOfConsumptions = sysMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);
            var sumOfOutputs = sysMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.SumOfOutputs);
            var diffrence = sysMeteringPoints.FirstOrDefault(x => x.MeteringPointType == SystemMeteringPoint.SystemMeteringPointType.Difference);

            // A flag turns true only when at least one plant contributes a term; while it stays
            // false, the matching plan point gets an empty formula.
            bool hasInputs = false, hasExternalFeedings = false, hasConsumptions = false, hasOutputs = false;
            // Collects each contributing plant's internal and external feeding sum points; these
            // become the plan's Difference formula.
            var plantTerms = new List<DataCalculationTerm>();
            var sumOfInputTerms = new List<DataCalculationTerm>();
            var sumOfExternalFeedingTerms = new List<DataCalculationTerm>();
            var sumOfConsumptionTerms = new List<DataCalculationTerm>();
            var sumOfOutputTerms = new List<DataCalculationTerm>();

            lock (syncRoot)
            {
                // Only the Values of the returned collection are used: the plants under this plan.
                var distributingPlants = GetChildInfos(ObjectType.DistributingPlant, planID);

                foreach (var distributingPlant in distributingPlants.Values)
                {
                    // Reuses the plant-level helper, so each plant's own system sum points are
                    // available here as terms for the plan formulas.
                    var meteringPoints = GetMeteringPointsOfDistributingPlantInfo(distributingPlant.Guid);
                    var inputs = meteringPoints.Inputs;
                    var outputs = meteringPoints.Outputs;
                    var internalFeeding = meteringPoints.InternalFeedings;
                    var externalFeeding = meteringPoints.ExternalFeedings;
                    var consumptions = meteringPoints.Consumptions;
                    var plantsumOfInputs = meteringPoints.SumOfInputs;
                    var plantsumOfInternalFeedings = meteringPoints.SumOfInternalFeedings;
                    var plantsumOfExternalFeedings = meteringPoints.SumOfExternalFeedings;
                    var plantsumOfOutputs = meteringPoints.SumOfOutputs;
                    var plantsumOfConsumptions = meteringPoints.SumOfConsumptions;
                    var plantsumOfDifference = meteringPoints.Difference;

                    // A plant's internal-feeding sum counts toward the plan's SumOfInputs. For
                    // example, if plant A has two internal feeding meters and plant B has none,
                    // the plan's inputs formula becomes {A's internal-feeding sum Guid;code}
                    // alone.
                    if (internalFeeding.Count() > 0)
                    {
                        hasInputs = true;
                        // Each term points at the plant's sum point by its Guid string, with the
                        // empty OBIS code formatted by "F" as its code; the same term also goes
                        // into plantTerms.
                        sumOfInputTerms.Add(new DataCalculationTerm { MeteringPointId = plantsumOfInternalFeedings.Guid.ToString(), Code = ObisCode.Empty.ToString("F") });
                        plantTerms.Add(new DataCalculationTerm { MeteringPointId = plantsumOfInternalFeedings.Guid.ToString(), Code = ObisCode.Empty.ToString("F") });
                    }

                    // External feedings are counted twice: in the plan's external-feeding sum and
                    // in the plan's Difference terms.
                    if (externalFeeding.Count() > 0)
                    {
                        hasExternalFeedings = true;
                        sumOfExternalFeedingTerms.Add(new DataCalculationTerm { MeteringPointId = plantsumOfExternalFeedings.Guid.ToString(), Code = ObisCode.Empty.ToString("F") });
                        plantTerms.Add(new DataCalculationTerm { MeteringPointId = plantsumOfExternalFeedings.Guid.ToString(), Code = ObisCode.Empty.ToString("F") });
                    }

                    // Consumptions go only into the plan's consumption sum; they are not part of
                    // the plan's Difference.
                    if (consumptions.Count() > 0)
                    {
                        hasConsumptions = true;
                        sumOfConsumptionTerms.Add(new DataCalculationTerm { MeteringPointId = plantsumOfConsumptions.Guid.ToString(), Code = ObisCode.Empty.ToString("F") });
                    }

                    // A plant with any inputs or outputs contributes its own Difference point, so
                    // the plan's SumOfOutputs adds up the plants' input-minus-output balances.
                    if (inputs.Count() > 0 || outputs.Count() > 0)
                    {
                        hasOutputs = true;
                        sumOfOutputTerms.Add(new DataCalculationTerm { MeteringPointId = plantsumOfDifference.Guid.ToString(), Code = ObisCode.Empty.ToString("F") });
                    }
                }
            }

            if (hasInputs)
            {
                // Formulas are built and stored outside the lock; only the reading of plants is
                // serialised.
                sumOfInputs.Formula = BuildFormula(sumOfInputTerms);
            }
            else
                sumOfInputs.Formula = "";

            //Update CSharp and Human Readable Formula
            FormulaDetails fd = GetFormulaDetails(sumOfInputs.Formula);
            sumOfInputs.CSharpFormula = fd.CSharpFormula;
            sumOfInputs.HumanReadableFormula = fd.HumanReadableFormula;
            storeMeteringPoint(sumOfInputs);


            if (hasExternalFeedings)
            {
                sumOfExternalFeedings.Formula = BuildFormula(sumOfExternalFeedingTerms);
            }
            else
                sumOfExternalFeedings.Formula = "";

            //Update CSharp and Human Readable Formula
            fd = GetFormulaDetails(sumOfExternalFeedings.Formula);
            sumOfExternalFeedings.CSharpFormula = fd.CSharpFormula;
            sumOfExternalFeedings.HumanReadableFormula = fd.HumanReadableFormula;
            storeMeteringPoint(sumOfExternalFeedings);


            if (hasConsumptions)
            {
                sumOfConsumptions.Formula = BuildFormula(sumOfConsumptionTerms);
            }
            else
                sumOfConsumptions.Formula = "";

            //Update CSharp and Human Readable Formula
            fd = GetFormulaDetails(sumOfConsumptions.Formula);
            sumOfConsumptions.CSharpFormula = fd.CSharpFormula;
            sumOfConsumptions.HumanReadableFormula = fd.HumanReadableFormula;
            storeMeteringPoint(sumOfConsumptions);


            if (hasOutputs)
            {
                sumOfOutputs.Formula = BuildFormula(sumOfOutputTerms);
            }
            else
                sumOfOutputs.Formula = "";

            //Update CSharp and Human Readable Formula
            fd = GetFormulaDetails(sumOfOutputs.Formula);
            sumOfOutputs.CSharpFormula = fd.CSharpFormula;
            sumOfOutputs.HumanReadableFormula = fd.HumanReadableFormula;
            storeMeteringPoint(sumOfOutputs);


            // The plan's Difference is the unsigned sum of all collected feeding sums. For
            // example, plant A with internal feedings and plant B with external feedings gives
            // "{A-internal;c} + {B-external;c}".
            if ((hasInputs || hasExternalFeedings))
            {
                diffrence.Formula = BuildFormula(plantTerms);
            }
            else
                diffrence.Formula = "";

            //Update CSharp and Human Readable Formula
            fd = GetFormulaDetails(diffrence.Formula);
            diffrence.CSharpFormula = fd.CSharpFormula;
            diffrence.HumanReadableFormula = fd.HumanReadableFormula;
            storeMeteringPoint(diffrence);
        }

        /// <summary>
        /// Updates the formulas of an distributing plant.
        /// </summary>
        /// <param name="distributingPlantID">The plant ID.</param>
        public void UpdateFormulasOfDistributingPlant(Guid distributingPlantID)
        {
            // Unlike the plan-level method, this does no locking, and each system point is checked
            // for null before use.
            var meteringPoints = GetMeteringPointsOfDistributingPlantInfo(distributingPlantID);
            var inputs = meteringPoints.Inputs;
            var outputs = meteringPoints.Outputs;
            var internalFeeding = meteringPoints.InternalFeedings;
            var externalFeeding = meteringPoints.ExternalFeedings;
            var consumptions = meteringPoints.Consumptions;
            var sumOfInputs = meteringPoints.SumOfInputs;
            var sumOfInternalFeedings = meteringPoints.SumOfInternalFeedings;
            var sumOfExternalFeedings = meteringPoints.SumOfExternalFeedings;
            var sumOfOutputs = meteringPoints.SumOfOutputs;
            var sumOfConsumptions = meteringPoints.SumOfConsumptions;
            var diffrence = meteringPoints.Difference;

            // One FormulaDetails variable is reused for each system point in turn.
            FormulaDetails fd = null;

            #region Update Metering Formulas

            // If the plant has no system point of this type, the whole update for that type is
            // skipped and nothing is stored.
            if (sumOfInputs != null)
            {
                if (inputs.Count() > 0)
                {
                    List<DataCalculationTerm> terms = new List<DataCalculationTerm>();
                    // One unsigned term per input point. For example, inputs I1 and I2 give
                    // "{I1;c} + {I2;c}".
                    terms.AddRange(inputs.Select(x => new DataCalculationTerm { MeteringPointId = x.Guid.ToString(), Code = ObisCode.Empty.ToString("F") }));
                    sumOfInputs.Formula = BuildFormula(terms);
                }
                else
                    sumOfInputs.Formula = "";

                //Update CSharp and Human Readable Formula
                fd = GetFormulaDetails(sumOfInputs.Formula);
                sumOfInputs.CSharpFormula = fd.CSharpFormula;
                sumOfInputs.HumanReadableFormula = fd.HumanReadableFormula;
                storeMeteringPoint(sumOfInputs);
            }

            if (sumOfInternalFeedings != null)
            {
                if (internalFeeding.Count() > 0)
                {
                    List<DataCalculationTerm> terms = new List<DataCalculationTerm>();
                    terms.AddRange(internalFeeding.Select(x => new DataCalculationTerm { MeteringPointId = x.Guid.ToString(), Code = ObisCode.Empty.ToString("F") }));
                    sumOfInternalFeedings.Formula = BuildFormula(terms);
                }
                else
                    sumOfInternalFeedings.Formula = "";

                //Update CSharp and Human Readable Formula
                fd = GetFormulaDetails(sumOfInternalFeedings.Formula);
                sumOfInternalFeedings.CSharpFormula = fd.CSharpFormula;
                sumOfInternalFeedings.HumanReadableFormula = fd.HumanReadableFormula;
                storeMeteringPoint(sumOfInternalFeedings);
            }

            if (sumOfExternalFeedings != null)
            {
                if (externalFeeding.Count() > 0)
                {
                    List<DataCalculationTerm> terms = new List<DataCalculationTerm>();
                    terms.AddRange(externalFeeding.Select(x => new DataCalculationTerm { MeteringPointId = x.Guid.ToString(), Code = ObisCode.Empty.ToString("F") }));
                    sumOfExternalFeedings.Formula = BuildFormula(terms);
                }
                else
                    sumOfExternalFeedings.Formula = "";

                //Update CSharp and Human Readable Formula
                fd = GetFormulaDetails(sumOfExternalFeedings.Formula);
                sumOfExternalFeedings.CSharpFormula = fd.CSharpFormula;
                sumOfExternalFeedings.HumanReadableFormula = fd.HumanReadableFormula;
                storeMeteringPoint(sumOfExternalFeedings);
            }

            if (sumOfOutputs != null)
            {
                if (outputs.Count() > 0)
                {
                    List<DataCalculationTerm> terms = new List<DataCalculationTerm>();
                    terms.AddRange(outputs.Select(x => new DataCalculationTerm { MeteringPointId = x.Guid.ToString(), Code = ObisCode.Empty.ToString("F") }));
                    sumOfOutputs.Formula = BuildFormula(terms);
                }
                else
                    sumOfOutputs.Formula = "";

                //Update CSharp and Human Readable Formula
                fd = GetFormulaDetails(sumOfOutputs.Formula);
                sumOfOutputs.CSharpFormula = fd.CSharpFormula;
                sumOfOutputs.HumanReadableFormula = fd.HumanReadableFormula;
                storeMeteringPoint(sumOfOutputs);
            }

            if (sumOfConsumptions != null)
            {
                if (consumptions.Count() > 0)
                {
                    List<DataCalculationTerm> terms = new List<DataCalculationTerm>();
                    terms.AddRange(consumptions.Select(x => new DataCalculationTerm { MeteringPointId = x.Guid.ToString(), Code = ObisCode.Empty.ToString("F") }));
                    sumOfConsumptions.Formula = BuildFormula(terms);
                }
                else
                    sumOfConsumptions.Formula = "";

                //Update CSharp and Human Readable Formula
                fd = GetFormulaDetails(sumOfConsumptions.Formula);
                sumOfConsumptions.CSharpFormula = fd.CSharpFormula;
                sumOfConsumptions.HumanReadableFormula = fd.HumanReadableFormula;
                storeMeteringPoint(sumOfConsumptions);
            }

            if (diffrence != null)
            {
                // The branches choose the balance shape. With both inputs and outputs it is
                // "{SumIn;c} - {SumOut;c}", with only inputs "{SumIn;c}", with only outputs " -
                // {SumOut;c}". These terms dereference sumOfInputs and sumOfOutputs, so those
                // points must exist whenever the matching lists are non-empty.
                if (inputs.Count() > 0 && outputs.Count() > 0)
                {
                    List<DataCalculationTerm> terms = new List<DataCalculationTerm>();
                    terms.Add(new DataCalculationTerm { MeteringPointId = sumOfInputs.Guid.ToString(), Code = ObisCode.Empty.ToString("F") });
                    // Sign "-" makes BuildFormula write " - " before this term instead of " + ".
                    terms.Add(new DataCalculationTerm { MeteringPointId = sumOfOutputs.Guid.ToString(), Code = ObisCode.Empty.ToString("F"), Sign = "-" });
                    diffrence.Formula = BuildFormula(terms);
                }
                else if (inputs.Count() > 0)
                {
                    List<DataCalculationTerm> terms = new List<DataCalculationTerm>();
                    terms.Add(new DataCalculationTerm { MeteringPointId = sumOfInputs.Guid.ToString(), Code = ObisCode.Empty.ToString("F") });
                    diffrence.Formula = BuildFormula(terms);
                }
                else if (outputs.Count() > 0)
                {
                    List<DataCalculationTerm> terms = new List<DataCalculationTerm>();
                    // As the first and only term, the signed output sum is written with a leading
                    // " - " by BuildFormula.
                    terms.Add(new DataCalculationTerm { MeteringPointId = sumOfOutputs.Guid.ToString(), Code = ObisCode.Empty.ToString("F"), Sign = "-" });
                    diffrence.Formula = BuildFormula(terms);
                }
                else
                    diffrence.Formula = "";

                //Update CSharp and Human Readable Formula
                fd = GetFormulaDetails(diffrence.Formula);
                diffrence.CSharpFormula = fd.CSharpFormula;
                diffrence.HumanReadableFormula = fd.HumanReadableFormula;
                storeMeteringPoint(diffrence);
            }

            #endregion
        }

        /// <summary>
        /// Gets the meter points of a distributing plant info.
        /// </summary>
        /// <param name="distributingPlantID">The distributing plant ID.</param>
        /// <returns></returns>
        public MeteringPointsOfDistributingPlant GetMeteringPointsOfDistributingPlantInfo(Guid distributingPlantID)
        {
            // Only active points are used: those the plant owns and those it references from
            // elsewhere.
            MeteringPoint[] meteringPoints = GetMeteringPointsOfDistributingPlant(distributingPlantID, MeteringPointCondition.Active);
            MeteringPoint[] referencedMeteringpoints = GetReferencedMeteringPointsOfDistributingPlant(distributingPlantID, MeteringPointCondition.Active);


            // Concat keeps duplicates, so a point that is both owned and referenced appears twice.
            // The sequence is enumerated lazily by whatever consumes it.
            var mps = meteringPoints.Concat(referencedMeteringpoints);
                        
            SystemMeteringPoint[] sysMeteringPoints = GetSystemMeteringPointsOfDistributingPlant(distributingPlantID);

            // The plant's system points travel with the ordinary points; the Inputs, Outputs and
            // Sum properties read by the update methods come from this object.
            return new MeteringPointsOfDistributingPlant(mps, sysMeteringPoints);
        }
        #endregion

        /// <summary>
        /// Builds the formula.
        /// </summary>
        /// <param name="sourceTerms">The source terms.</param>
        /// <returns></returns>
        string BuildFormula(IEnumerable<DataCalculationTerm> sourceTerms)
        {
            // Writes each term as "{MeteringPointId;Code}". Terms after the first are preceded by
            // " + ", or by " Sign " when Sign is set. The first term gets a prefix only if it is
            // signed. For example, A unsigned then B with "-" gives "{A;c} - {B;c}". An empty
            // sequence gives an empty string.
            var sb = new System.Text.StringBuilder();
            foreach (DataCalculationTerm t in sourceTerms)
            {
                if (sb.Length > 0)
                {
                    if (string.IsNullOrEmpty(t.Sign))
                    {
                        sb.Append(" + ");
                    }
                    else
                    {
                        sb.Append(" " + t.Sign + " ");
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(t.Sign))
                    {
                        sb.Append(" " + t.Sign + " ");
                    }
                }
                sb.Append("{" + t.MeteringPointId + ";" + t.Code + "}");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts both UTC ends to the location's zone. When the location and project share a
        /// zone, it returns the local times in short "g" format joined by " - ". Otherwise it uses
        /// DateTimeOffset's default text, which includes the UTC offset.
        /// </summary>
        public string GetTimeRangeString(Guid projectGuid, Guid locationGuid, DateTime startDateUtc, DateTime endDateUtc)
        {
            var tzi = GetTimeZoneInfoOfLocation(locationGuid);

            var startDate = getDateTimeOffset(tzi, startDateUtc);
            var endDate = getDateTimeOffset(tzi, endDateUtc);

            var tziProject = GetTimeZoneInfoOfProject(projectGuid);

            // Zones are compared by Id, so two distinct zones with equal offsets still count as
            // different and show offsets.
            if (tzi.Id == tziProject.Id)
            {
                return startDate.DateTime.ToString("g") + " - " + endDate.DateTime.ToString("g");
            }

            return string.Format("{0} - {1}", startDate, endDate);
        }
        /// <summary>
        /// Resolves the location's zone and delegates to the TimeZoneInfo overload, so both
        /// overloads format alike.
        /// </summary>
        public string GetDateTimeOffsetString(Guid projectGuid, Guid locationGuid, DateTime dateUtc)
        {
            var tzi = GetTimeZoneInfoOfLocation(locationGuid);

            return GetDateTimeOffsetString(projectGuid, tzi, dateUtc);
        }

        public string GetDateTimeOffsetString(Guid projectGuid, TimeZoneInfo tzi, DateTime dateUtc)
        {
            // When the zones match, the date is shown without an offset in short "g" format;
            // otherwise it is shown with its offset in the current culture's default format.
            var dateOffset = getDateTimeOffset(tzi, dateUtc);

            var tziProject = GetTimeZoneInfoOfProject(projectGuid);

            if (tzi.Id == tziProject.Id)
            {
                return (dateOffset.DateTime.ToString("g") ?? "");
            }

            return string.Format("{0}", dateOffset);
        }

        private DateTimeOffset getDateTimeOffset(TimeZoneInfo tzi, DateTime dateUtc)
        {
            // SpecifyKind marks the value as UTC whatever Kind it arrived with; ConvertTimeFromUtc
            // rejects values whose Kind is Local, and the input is taken as UTC anyway.
            DateTime dt = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateUtc, DateTimeKind.Utc), tzi);
            // The offset is looked up for the converted local time, so daylight saving is
            // reflected. For example, 12:00 UTC in a zone at +02:00 on that date gives 14:00
            // +02:00.
            return new DateTimeOffset(dt, tzi.GetUtcOffset(dt)); 
        }

     
        /// <summary>
        /// A simple wall-clock timer based on DateTime.Now: construction starts it, and Stop
        /// records the end time and returns the elapsed span.
        /// </summary>
        private class DurationChecker
        {

            public DateTime StartTime;
            public DateTime EndTime;

            public DurationChecker()
            {
                Start();
            }

            /// <summary>
            /// Computed from the two stored times, so it has a meaning only after Stop has set
            /// EndTime; before that, EndTime is the default DateTime.
            /// </summary>
            public TimeSpan Duration { get { return EndTime - StartTime; } }

            public void Start()
            {
                StartTime = DateTime.Now;
            }

            public TimeSpan Stop()
            {
                EndTime = DateTime.Now;

                return Duration;
            }

            /// <summary>
            /// Renders only the elapsed milliseconds; for example, 250 ms gives " ( Duration:250 ms
            /// ) ".
            /// </summary>
            public override string ToString()
            {
                return String.Format(" ( Duration:{1} ms ) ", EndTime, Duration.TotalMilliseconds);
            }

        }

        /// <summary>
        /// Gets the OBIS code of used by project.
        /// </summary>
        /// <returns></returns>
        public ObisCode[] GetUsedObisCodesOfProject(Guid projectGuid)
        {
            try
            {
                // The database is initialised before the authentication check, so a missing
                // AppContext still leads to a SecurityException; the catch block below logs it and
                // rethrows it.
                initDatabase();

                if (this.AppContext == null)
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }

                List<ObisCode> UsedObisCodes = new List<ObisCode>();

                // The stored procedure takes the project Guid and returns an ObisCode column that
                // getObisCode parses row by row.
                using (DbCommand dbCommand = db.GetStoredProcCommand("project_GetUsedObisCodes"))
                {
                    db.AddInParameter(dbCommand, "ProjectID", DbType.Guid, projectGuid);
                    using (var dataReader = ExecuteReader(db, dbCommand))
                    {
                        while (dataReader.Read())
                        {
                            var code = getObisCode(dataReader["ObisCode"].ToString());

                            // Empty codes are dropped, while repeated codes are kept in the order
                            // the procedure returns them.
                            if (code.IsEmpty() == false)
                            {
                                UsedObisCodes.Add(code);
                            }

                        }
                    }

                    return UsedObisCodes.ToArray();
                }
            }
            catch (Exception exc)
            {
                // Each failure is logged with event id 99 at Error level; the bare throw rethrows
                // the original exception with its stack trace intact.
                Definitions.Logging.Log.LogEntry(99, exc.ToString(), Definitions.Logging.LogCategories.All, TraceEventType.Error);
                throw;
            }
        }

        #region EditRules and ReadRules

        public IEnumerable<PermissionInfo> GetItemsOfUser(string userName)
        {
            try
            {

                // Here the AppContext check comes before initDatabase, so an unauthenticated call
                // does no database setup.
                if (this.AppContext != null)
                {
                    this.initDatabase();
                    List<PermissionInfo> items = new List<PermissionInfo>();

                    // Every row the procedure returns for the user name becomes one
                    // PermissionInfo, read by readItemsOfUser.
                    using (DbCommand dbCommand = db.GetStoredProcCommand("project_General_GetItemsOfUser"))
                    {
                        this.db.AddInParameter(dbCommand, "userName", DbType.String, userName);

                        using (var dataReader = ExecuteReader(db, dbCommand))
                        {
                            while (dataReader.Read())
                            {
                                items.Add(readItemsOfUser(dataReader));
                            }
                        }

                        return items;
                    }

                }
                else
                {
                    throw new System.Security.SecurityException(Resources.NoUserAuthenticated);
                }
            }
            catch (Exception exc)
            {
                Definitions.Logging.Log.LogEntry(99, exc.ToString(), Definitions.Logging.LogCategories.All, TraceEventType.Error);
                throw;
            }

        }

        /// <summary>
        /// Maps one reader row to a PermissionInfo. The ID column is cast straight to Guid, so a
        /// null ID throws InvalidCastException. The text columns go through ToString, which turns a
        /// database null into an empty string.
        /// </summary>
        private static PermissionInfo readItemsOfUser(IDataReader dataReader)
        {
            try
            {
                PermissionInfo info = new PermissionInfo();

                info.Guid = (Guid)dataReader["ID"];
                info.ObjectType = dataReader["ObjectType"].ToString();
                info.Name = dataReader["Name"].ToString();
                info.Owner = dataReader["Owner"].ToString();
                info.ReadRule = dataReader["ReadRule"].ToString();
                info.EditRule = dataReader["EditRule"].ToString();

                return info;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

    }
}
