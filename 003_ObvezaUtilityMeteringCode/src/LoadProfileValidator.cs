namespace Obveza.Utility.MeteringCode
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// The load profile validator is used to validate load profile values
    /// or convert meter values to load profile alternate data.
    /// </summary>
    public static class LoadProfileValidator
    {
        /// <summary>
        /// Finds missing or invalid values in a load profile data table.
        /// </summary>
        /// <param name="firstDateUTC">Start of time span (must be UTC!).</param>
        /// <param name="lastDateUTC">End of time span (must be UTC!).</param>
        /// <param name="firstDateOfMeteringpointUTC">Start date of metering point (used to validate first data to first gap).</param>
        /// <param name="lastDateOfMeteringpointUTC">End date of metering point (used to validate last gap to last data).</param>
        /// <param name="periodLength">Period length in minutes.</param>
        /// <param name="dataTable">Data table with the expected columns:
        /// 'TimeStamp' (type: DateTime, NOT NULL!),
        /// 'Value' (type: Decimal, NOT NULL!),
        /// 'Status' (type: String (1), NOT NULL!).
        /// </param>
        /// <param name="validateStart">Specifies, if first data should be validated to <paramref name="firstDateOfMeteringpointUTC"/>. Set this to 'true' for metering points or to 'false' to disable that validation.</param>
        /// <param name="validateEnd">Specifies, if end data should be validated to <paramref name="lastDateOfMeteringpointUTC"/>. Set this to 'true' for metering points or to 'false' to disable that validation.</param>
        /// <returns>Returns a list of validation errors (ordered ascending by the first timestamp of the validation error).</returns>
        public static List<LoadProfileValidationError> FindMissingOrInvalidValues(
            DateTime firstDateUTC,
            DateTime lastDateUTC,
            DateTime firstDateOfMeteringpointUTC,
            DateTime lastDateOfMeteringpointUTC,
            short periodLength,
            DataTable dataTable,
            bool validateStart,
            bool validateEnd)
        {
            // Every later division and AddMinutes uses periodLength, so zero or negative values
            // are rejected before any work is done.
            if (periodLength < 1)
            {
                throw new ArgumentOutOfRangeException("periodLength", "Parameter periodLength must be greater than 0!");
            }
            List<LoadProfileValidationError> lst = new List<LoadProfileValidationError>();

            // Both bounds are snapped to the period grid first, so the tick differences below are
            // whole multiples of periodLength.
            firstDateUTC = NormaliseTimestamp(firstDateUTC, periodLength);
            lastDateUTC = NormaliseTimestamp(lastDateUTC, periodLength);

            // Unspecified is relabelled as UTC without shifting the clock time. Only Local is
            // actually converted.
            switch (firstDateUTC.Kind)
            {
                case DateTimeKind.Utc:
                    break;
                case DateTimeKind.Unspecified:
                    firstDateUTC = new DateTime(firstDateUTC.Ticks, DateTimeKind.Utc);
                    break;
                case DateTimeKind.Local:
                    firstDateUTC = firstDateUTC.ToUniversalTime();
                    break;
            }
            switch (lastDateUTC.Kind)
            {
                case DateTimeKind.Utc:
                    break;
                case DateTimeKind.Unspecified:
                    lastDateUTC = new DateTime(lastDateUTC.Ticks, DateTimeKind.Utc);
                    break;
                case DateTimeKind.Local:
                    lastDateUTC = lastDateUTC.ToUniversalTime();
                    break;
            }

            // Holds the run of equal status currently being built. It spans error.Length periods
            // starting at FirstDateUtc.
            LoadProfileValidationError error = null;

            // MinValue and MaxValue mean "unknown" and turn the start check off. The check only
            // applies when the metering point starts after the requested range begins.
            if (validateStart
                && firstDateOfMeteringpointUTC != DateTime.MinValue
                && firstDateOfMeteringpointUTC != DateTime.MaxValue
                && firstDateOfMeteringpointUTC > firstDateUTC)
            {
                var fdomutc = NormaliseTimestamp(firstDateOfMeteringpointUTC, periodLength);
                fdomutc = new DateTime(fdomutc.Ticks, DateTimeKind.Utc);
                // Counts whole periods from firstDateUTC up to the period before the metering
                // point start, then adds one for that period. Example with 15 minutes: range start
                // 00:00 and point start 01:00 give dt2 = 00:45, 45 / 15 = 3, and 3 + 1 = 4 missing
                // periods covering 00:00 to 01:00.
                DateTime dt2 = fdomutc.AddMinutes(-periodLength);
                TimeSpan ts = new TimeSpan(dt2.Ticks - firstDateUTC.Ticks);
                int ct2 = (int)(ts.TotalMinutes / periodLength);
                error = new LoadProfileValidationError(StatusFlag.VE4_MISSING, firstDateUTC, ct2 + 1, periodLength);
            }
            // With no rows, only the missing start run can be reported. The end check below is
            // never reached in this case.
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                if (error != null)
                {
                    lst.Add(error);
                }
                return lst;
            }

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                var row = dataTable.Rows[i];
                // The first character of Status is the flag. An empty or null Status string makes
                // this line throw.
                StatusFlag StatusFlag = StatusFlag.FromChar(((string)row["Status"])[0]);
                DateTime dt = (DateTime)row["TimeStamp"];
                var dateutc = NormaliseTimestamp(dt, periodLength);
                dateutc = new DateTime(dateutc.Ticks, DateTimeKind.Utc);

                // Each row's timestamp is the end of its period, so the run starts one period
                // earlier. The first row seeds the run unless a missing start run already exists,
                // in which case it goes through the gap logic instead.
                if (i == 0 && error == null)
                {
                    error = new LoadProfileValidationError(StatusFlag, dateutc.AddMinutes(-periodLength), 1, periodLength);
                }
                else
                {
                    // The end of the current run is its start plus Length periods. A row whose end
                    // lies more than one period beyond that end leaves a gap.
                    DateTime temp = NormaliseTimestamp(error.FirstDateUtc, periodLength);

                    DateTime lastDateOfError = temp.AddMinutes(error.Length * periodLength);
                    TimeSpan timeSpan = new TimeSpan(dateutc.Ticks - lastDateOfError.Ticks);

                    if (timeSpan.TotalMinutes > periodLength)
                    {
                        // Runs are reported only when their priority is at or below VE4_INVALID.
                        // Runs with a higher priority are dropped.
                        if (error.Status.Priority <= StatusFlag.VE4_INVALID.Priority)
                        {
                            lst.Add(error);
                        }

                        // The row itself fills the last period of the span, so one period is
                        // subtracted. Example with 15 minutes: a run ending at 10:00 and a row at
                        // 10:45 give 45 / 15 - 1 = 2 missing periods, 10:00 to 10:30.
                        int errorCount = ((int)(timeSpan.TotalMinutes / periodLength) - 1);

                        error = new LoadProfileValidationError(StatusFlag.VE4_MISSING, lastDateOfError, errorCount, periodLength);
                        lst.Add(error);

                        // A new run starts at the row's own period after the gap is recorded.
                        error = new LoadProfileValidationError(StatusFlag, dateutc.AddMinutes(-periodLength), 1, periodLength);
                    }
                    else if (StatusFlag != error.Status)
                    {
                        if (error.Status.Priority <= StatusFlag.VE4_INVALID.Priority)
                        {
                            lst.Add(error);
                        }
                        error = new LoadProfileValidationError(StatusFlag, dateutc.AddMinutes(-periodLength), 1, periodLength);
                    }
                    else
                    {
                        // The same status with no gap just extends the current run by one period.
                        error.Length++;
                    }
                }

                // The last run is closed here because nothing follows it in the loop.
                if (i == dataTable.Rows.Count - 1)
                {
                    if (error.Status.Priority <= StatusFlag.VE4_INVALID.Priority)
                    {
                        lst.Add(error);
                    }
                }
            }

            // The end check runs only if the metering point ended inside the year before
            // lastDateUTC and before lastDateUTC itself.
            if (validateEnd &&
                lastDateOfMeteringpointUTC > lastDateUTC.AddYears(-1) &&
                lastDateOfMeteringpointUTC < lastDateUTC)
            {
                var temp = NormaliseTimestamp(lastDateOfMeteringpointUTC, periodLength);
                temp = new DateTime(temp.Ticks, DateTimeKind.Utc);
                // Counts the periods from the one after the point's last period through
                // lastDateUTC, inclusive of both ends.
                DateTime dt = temp.AddMinutes(periodLength);
                TimeSpan ts = new TimeSpan(lastDateUTC.Ticks - dt.Ticks);
                int ct = ((int)(ts.TotalMinutes / periodLength)) + 1;
                // A trailing missing run is lengthened rather than duplicated. This is done on the
                // same object the list refers to, if it was added.
                if (error != null && error.Status == StatusFlag.VE4_MISSING)
                {
                    error.Length += ct;
                }
                else
                {
                    error = new LoadProfileValidationError(StatusFlag.VE4_MISSING, dt.AddMinutes(-periodLength), ct, periodLength);
                    lst.Add(error);
                    Console.WriteLine(error);
                }
            }

            return lst;
        }

        /// <summary>
        /// Creates a data table for alternate data using a data table with meter values.
        /// </summary>
        /// <param name="timeStampOfLastPeriodValue">Date of the previous load profile value (non load profile values are skipped).</param>
        /// <param name="periodLength">Period length in minutes.</param>
        /// <param name="meterValues">Data table with the expected columns:<br/>
        /// 'TimeStamp' (type: DateTime, NOT NULL!),<br/>
        /// 'Value' (type: Decimal, NOT NULL!),<br/>
        /// 'Status' (type: String (1), NOT NULL!).
        /// </param>
        /// <param name="allowOverflow">If set to 'true', an overflow will be calculated
        /// by (1 * x[numDigits]) - (oldValue - newValue).</param>
        /// <param name="factor">Constant that should be multiplied with the calculated
        /// consumption (example: 0,01 means that consumption must be divided by 100).</param>
        /// <param name="numDigits">Number of digits of the meter (used to calculate the overflow).</param>
        /// <param name="numDecimals">Number of decimals of the meter values (used to calculate the overflow).</param>
        /// <param name="precision">Number of decimals of the load profile values.</param>
        /// <returns>Array of data tables with load profile values.</returns>
        public static DataTable[] CreateAlternateDataFromMeterValues(DateTime timeStampOfLastPeriodValue, short periodLength,
            DataTable meterValues, bool allowOverflow, decimal factor, int numDigits, int numDecimals, int precision)
        {
            // The overflow check needs a digit count, and decimals below zero would make the
            // maximum formula meaningless.
            if (periodLength < 1)
            {
                throw new ArgumentOutOfRangeException("periodLength", "Parameter periodLength must be greater than 0!");
            }
            if (allowOverflow && numDigits < 1)
            {
                throw new ArgumentOutOfRangeException("numDigits", "If parameter 'allowOverflow' is set to 'true', the parameter 'numDigits' must be greater than 0!");
            }
            if (numDecimals < 0)
            {
                throw new ArgumentOutOfRangeException("numDecimals", "Parameter numDecimals must be 0 or positive!");
            }
            try
            {
                List<DataTable> dataTables = new List<DataTable>();

                List<DataRow> rowList = new List<DataRow>();

                decimal oldValue = 0, value = 0;
                // MaxValue stands for "no reading accepted yet".
                DateTime oldValueTimeStamp = DateTime.MaxValue;
                for (int i = 0; i < meterValues.Rows.Count; i++)
                {
                    DataRow row = meterValues.Rows[i];
                    var val = value = (decimal)row.Field<decimal>("Value");
                    if (allowOverflow)
                    {
                        // The largest value the meter can show. Example: 6 digits with 2 decimals
                        // gives 10^4 - 0.01 = 9999.99, and larger values are refused as impossible
                        // readings.
                        decimal max = (decimal)(Math.Pow(10, (numDigits - numDecimals)) - Math.Pow(10, -numDecimals));
                        if (val > max)
                        {
                            throw new System.InvalidOperationException(string.Format("Invalid meter value [{0}] detected (max value is {1})", val, max));
                        }
                    }
                    DateTime timeStamp = row.Field<DateTime>("TimeStamp");
                    DateTime temp = NormaliseTimestampToLowerValue(timeStamp, periodLength);
                    StatusFlag StatusFlag;
                    // A Status that is missing or empty is treated as VE4_OK instead of failing
                    // the row.
                    try
                    {
                        StatusFlag = StatusFlag.FromChar(row.Field<string>("Status")[0]);
                    }
                    catch
                    {
                        StatusFlag = StatusFlag.VE4_OK;
                    }

                    // Readings with a priority below VE4_INVALID are never used as reference
                    // readings.
                    if (StatusFlag.Priority < StatusFlag.VE4_INVALID.Priority)
                    {
                        continue;
                    }

                    // The first usable reading is always kept as the starting reference.
                    if (rowList.Count == 0)
                    {
                        rowList.Add(row);
                        oldValue = value;
                        oldValueTimeStamp = NormaliseTimestampToLowerValue(timeStamp, periodLength);
                        continue;
                    }

                    // Consecutive zero readings are kept regardless of how far apart they are.
                    if (oldValue.CompareTo(0m) == 0 && val.CompareTo(0m) == 0)
                    {
                        rowList.Add(row);
                        oldValue = value;
                        oldValueTimeStamp = NormaliseTimestampToLowerValue(timeStamp, periodLength);
                        continue;
                    }
                    // A zero following a non-zero reading is dropped unless overflow is allowed,
                    // because it would otherwise produce a negative consumption. Other readings
                    // are kept only if they fall at least one period after the last kept one, so
                    // several readings inside the same period collapse to the first.
                    if (oldValue.CompareTo(0m) == 0 || val.CompareTo(0m) != 0 || allowOverflow)
                    {
                        TimeSpan ts = temp - oldValueTimeStamp;
                        if (ts.TotalMinutes >= periodLength)
                        {

                            rowList.Add(row);
                            oldValue = value;
                            oldValueTimeStamp = NormaliseTimestampToLowerValue(timeStamp, periodLength);
                            continue;
                        }
                    }
                }

                for (int n = 0; n < rowList.Count - 1; n++)
                {
                    DataRow row = rowList[n];
                    DataRow nextRow = rowList[n + 1];
                    DateTime timeStamp = row.Field<DateTime>("TimeStamp");
                    DateTime timeStampTemp = nextRow.Field<DateTime>("TimeStamp");
                    DateTime timeStampNorm = NormaliseTimestampToLowerValue(timeStamp, periodLength);
                    DateTime timeStampNormTemp = NormaliseTimestampToLowerValue(timeStampTemp, periodLength);

                    // Pairs that end at or before the last existing period produce nothing,
                    // because those periods already exist.
                    if (timeStampNormTemp <= timeStampOfLastPeriodValue)
                    {
                        continue;
                    }
                    decimal v1 = row.Field<decimal>("Value");
                    decimal v2 = nextRow.Field<decimal>("Value");
                    char s1, s2;
                    try
                    {
                        s1 = row.Field<string>("Status")[0];
                    }
                    catch
                    {
                        // A Status that cannot be read falls back to the OK flag, the same way as
                        // in the first pass.
                        s1 = StatusFlag.VE4_OK.Status;
                    }
                    try
                    {
                        s2 = nextRow.Field<string>("Status")[0];
                    }
                    catch
                    {
                        s2 = StatusFlag.VE4_OK.Status;
                    }

                    using (DataTable alternatedDataTable = createAlternateValues(
                            periodLength,
                            timeStampOfLastPeriodValue,
                            NormaliseTimestamp(timeStampNorm, periodLength),
                            NormaliseTimestamp(timeStampNormTemp, periodLength),
                            v1, v2, s1, s2,
                            factor, numDigits, numDecimals, precision,
                            allowOverflow))
                    {

                        dataTables.Add(alternatedDataTable);
                        if (alternatedDataTable.Rows.Count > 0)
                        {
                            // The next pair continues after the last row produced here, so the
                            // periods it fills never overlap this table.
                            timeStampOfLastPeriodValue = (DateTime)alternatedDataTable.Rows[alternatedDataTable.Rows.Count - 1]["TimeStamp"];
                        }
                    }
                }
                return dataTables.ToArray();
            }
            catch (Exception ex)
            {
                Console.WriteLine("FEHLER: " + ex);
                // Rethrowing with a bare throw keeps the original stack trace after the message is
                // logged.
                throw;
            }
        }

        /// <summary>
        /// Creates a missing data table for alternate data using a data table with meter values.
        /// </summary>
        /// <param name="previousMeterValueTimeStamp">Time of previous value.</param>
        /// <param name="currentMeterValueTimeStamp">Time of current value.</param>
        /// <param name="timeStampOfLastPeriodValue">Date of the previous load profile value (non load profile values are skipped).</param>
        /// <param name="previousMeterValue">Previous meter value.</param>
        /// <param name="currentMeterValue">Current meter value.</param>
        /// <param name="previousMeterValueState">Status of previous meter value.</param>
        /// <param name="currentMeterValueState">Status of current meter value.</param>
        /// <param name="allowOverflow">If set to 'true', an overflow will be calculated
        /// by (1 * x[numDigits]) - (oldValue - newValue).</param>
        /// <param name="factor">Constant that should be multiplied with the calculated
        /// consumption (example: 0,01 means that consumption must be divided by 100).</param>
        /// <param name="numDigits">Number of digits of the meter (used to calculate the overflow).</param>
        /// <param name="numDecimals">Number of decimals of the meter values (used to calculate the overflow).</param>
        /// <param name="precision">Number of decimals of the load profile values.</param>
        /// <param name="periodLength">Period length in minutes.</param>
        private static DataTable createAlternateValues(
            short periodLength,
            DateTime timeStampOfLastPeriodValue, 
            DateTime previousMeterValueTimeStamp,
            DateTime currentMeterValueTimeStamp,
            decimal previousMeterValue, 
            decimal currentMeterValue,
            char previousMeterValueState,
            char currentMeterValueState,
            decimal factor,
            int numDigits, 
            int numDecimals,
            int precision,
            bool allowOverflow)
        {
            if (periodLength < 1)
            {
                throw new ArgumentOutOfRangeException("periodLength", "Parameter periodLength must be greater than 0!");
            }

            DataTable dataTable = CreateDataTable();

            // Convert.ToInt32 rounds to the nearest integer, with ties going to even. A
            // 37.5-minute span at 15 minutes (2.5 periods) therefore counts as 2.
            TimeSpan timeDifference = new TimeSpan(currentMeterValueTimeStamp.Ticks - previousMeterValueTimeStamp.Ticks);
            int numPeriods = Convert.ToInt32(timeDifference.TotalMinutes / periodLength);
            decimal overallConsumption = CalculateConsumption(numDigits, numDecimals, previousMeterValue, currentMeterValue, factor, allowOverflow);
            // An invalid closing reading gives no consumption to spread. This makes every produced
            // row zero but still valid.
            if (currentMeterValueState == StatusFlag.VE4_INVALID.Status)
            {
                overallConsumption = 0;
            }
            decimal constantValue = overallConsumption;
            decimal intDigits = 0;
            decimal valueRest = 0;
            decimal overflowRest = 0;
            // precisionPlaces is one unit of the last kept decimal. With precision 3 it is 0.001.
            decimal precisionPlaces = (decimal)Math.Pow(10, -precision);
            decimal multiplicator = (decimal)Math.Pow(10, precision);
            // A negative consumption is only accepted when rollover is allowed. Otherwise the rows
            // become zero-valued missing rows.
            bool isValid = overallConsumption >= 0 || allowOverflow;

            if (isValid)
            {
                if (numPeriods > 0)
                {
                    // Each period gets the share truncated to precision, and the cut-off part is
                    // carried in valueRest. Example: 1 over 3 periods at precision 3 gives 0.333
                    // with a rest of about 0.000333 per period.
                    constantValue = overallConsumption / numPeriods;
                    valueRest = constantValue - (Math.Floor(constantValue * multiplicator) / multiplicator);
                    constantValue = (Math.Floor(constantValue * multiplicator) / multiplicator);
                }
                // Periods between the first reading and the last existing period are already
                // stored. Their share is taken off the total without producing rows.
                TimeSpan t = new TimeSpan(timeStampOfLastPeriodValue.Ticks - previousMeterValueTimeStamp.Ticks);
                if (t.Ticks > 0)
                {
                    int numPeriodsDone = Convert.ToInt32(t.TotalMinutes / periodLength);

                    for (int i = 0; i < numPeriodsDone; i++)
                    {
                        overallConsumption -= constantValue;
                        overflowRest += valueRest;
                        if (overflowRest >= precisionPlaces)
                        {
                            overallConsumption -= precisionPlaces;
                            overflowRest -= precisionPlaces;
                            continue;
                        }
                    }
                }
            }

            // Rows start one period after the last existing period and run up to and including the
            // closing reading's period end.
            timeStampOfLastPeriodValue = NormaliseTimestamp(timeStampOfLastPeriodValue, periodLength);
            timeStampOfLastPeriodValue = timeStampOfLastPeriodValue.AddMinutes(periodLength);
            while (timeStampOfLastPeriodValue <= currentMeterValueTimeStamp)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["TimeStamp"] = timeStampOfLastPeriodValue;
                dataRow["StartTimeStamp"] = timeStampOfLastPeriodValue.AddMinutes(-periodLength);
                decimal theValue;
                StatusFlag StatusFlag;
                if (!isValid)
                {
                    theValue = 0;
                    StatusFlag = StatusFlag.VE4_MISSING;
                }
                else
                {
                    theValue = constantValue;
                    StatusFlag = StatusFlag.VE4_ALTERNATE;
                    overallConsumption -= constantValue;
                    overflowRest += valueRest;
                    // Once the carried rest reaches one unit, that period gets one extra unit. In
                    // the 2-over-3 example the rows become 0.666, 0.667 and 0.667.
                    if (overflowRest >= precisionPlaces)
                    {
                        theValue += precisionPlaces;
                        overallConsumption -= precisionPlaces;
                        overflowRest -= precisionPlaces;
                    }
                }
                dataRow["Value"] = theValue;

                // The row status is combined with VE4_ALTERNATE through StatusFlag.Max.
                StatusFlag = StatusFlag.Max(
                    StatusFlag.FromChar(StatusFlag.Status),
                    StatusFlag.VE4_ALTERNATE);

                dataRow["Status"] = StatusFlag.Status.ToString();
                dataTable.Rows.Add(dataRow);

                timeStampOfLastPeriodValue = timeStampOfLastPeriodValue.AddMinutes(periodLength);
            }
            if (isValid && dataTable.Rows.Count > 0)
            {
                // Whatever remains after the last period (the carried rest is part of it) is added
                // to the last row, so the spread adds up to the total consumption. In the 1-over-3
                // example the third period becomes 0.334.
                if (overallConsumption != 0)
                {
                    DataRow lastRow = dataTable.Rows[dataTable.Rows.Count - 1];
                    decimal oldValue = lastRow.Field<decimal>("Value");
                    oldValue += overallConsumption;
                    lastRow["Value"] = oldValue;
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Makes a timestamp 'nice'. It will round it to the next period length.
        /// </summary>
        /// <param name="timeStamp">Timestamp to convert.</param>
        /// <param name="periodLength">Period length in minutes.</param>
        /// <returns>A timestamp that will allways be a multiple of the <paramref name="periodLength"/> (maximum of an hour).</returns>
        public static DateTime NormaliseTimestamp(DateTime timeStamp, int periodLength)
        {
            // A zero period length is treated as a whole hour.
            if (periodLength == 0)
            {
                periodLength = 60;
            }

            // Only the minute within the hour is rounded. Seconds and smaller parts are dropped.
            int minutes = timeStamp.Minute;
            // This is integer division, so minutesRound already holds the count of complete
            // periods and Floor does not change it.
            double minutesRound = minutes / periodLength;
            minutesRound = Math.Floor(minutesRound);
            // Rounds up only when the remainder is more than half a period, so exact halves round
            // down. Example with 15 minutes: minute 38 has a remainder of 8 and goes to :45, while
            // minute 37 has a remainder of 7 and goes to :30. Minute 53 gives 4 periods, so the
            // result moves to the next full hour.
            if ((minutes - (int)(minutesRound * periodLength)) > (periodLength / 2))
            {
                minutesRound++;
            }
            // Date and AddHours keep the Kind of the input timestamp.
            DateTime result = timeStamp.Date.AddHours(timeStamp.Hour);
            result = result.AddMinutes(minutesRound * periodLength);

            return result;
        }

        /// <summary>
        /// Makes a timestamp 'nice'. It will round it to the next period length.
        /// </summary>
        /// <param name="timeStamp">Timestamp to convert.</param>
        /// <param name="periodLength">Period length in minutes.</param>
        /// <returns>A timestamp that will allways be a multiple of the <paramref name="periodLength"/> (maximum of an hour)
        /// and will be smaller or equal to the timestamp.</returns>
        public static DateTime NormaliseTimestampToLowerValue(DateTime timeStamp, int periodLength)
        {
            if (periodLength == 0)
            {
                periodLength = 60;
            }
            DateTime valueTimeStamp = NormaliseTimestamp(timeStamp, periodLength);
            // Seconds count in this comparison. For example, 10:30:20 at 15 minutes rounds to
            // 10:30, which is not later than the input, so it stays.
            if (valueTimeStamp > timeStamp)
            {
                valueTimeStamp = valueTimeStamp.AddMinutes(-periodLength);
            }
            return valueTimeStamp;
        }

        /// <summary>
        /// Makes a timestamp 'nice'. It will round it to the next period length.
        /// </summary>
        /// <param name="timeStamp">Timestamp to convert.</param>
        /// <param name="periodLength">Period length in minutes.</param>
        /// <returns>A timestamp that will allways be a multiple of the <paramref name="periodLength"/> (maximum of an hour)
        /// and will be greater or equal to the timestamp.</returns>
        public static DateTime NormaliseTimestampToUpperValue(DateTime timeStamp, int periodLength)
        {
            if (periodLength == 0)
            {
                periodLength = 60;
            }
            DateTime valueTimeStamp = NormaliseTimestamp(timeStamp, periodLength);
            // A timestamp that rounds down is moved up one period. Example with 15 minutes: 10:37
            // rounds to 10:30 and becomes 10:45.
            if (valueTimeStamp < timeStamp)
            {
                valueTimeStamp = valueTimeStamp.AddMinutes(periodLength);
            }
            return valueTimeStamp;
        }

        /// <summary>
        /// Calculates the consumption between two meter values.
        /// </summary>
        /// <param name="numDigits">Number of digits of the meter (used to calculate the overflow).</param>
        /// <param name="numDecimals">Number of decimals of the meter values (used to calculate the overflow).</param>
        /// <param name="oldValue">Old value of the meter.</param>
        /// <param name="newValue">New value of the meter.</param>
        /// <param name="allowOverflow">If set to 'true', an overflow will be calculated
        /// by (1 * x[numDigits]) - (oldValue - newValue).</param>
        /// <returns>Consumption difference</returns>
        public static decimal CalculateDifference(int numDigits, int numDecimals, decimal oldValue, decimal newValue,
            bool allowOverflow)
        {
            decimal result = 0;
            // MinValue marks a missing reading, and either one missing gives a difference of zero.
            if (oldValue == decimal.MinValue || newValue == decimal.MinValue)
            {
                return result;
            }

            result = newValue - oldValue;
            if (result < 0)
            {
                if (!allowOverflow)
                {
                    return result;
                }
                // A negative difference is treated as one rollover of the meter. Example with 6
                // digits and 2 decimals: old 9999.50 and new 0.30 give -9999.20 + 10000 = 0.80.
                decimal overflow = (decimal)Math.Pow(10, (numDigits - numDecimals));
                result = overflow + result; // -> x Digits
            }

            return result;
        }


        /// <summary>
        /// Calculates the consumption between two meter values.
        /// </summary>
        /// <param name="numDigits">Number of digits of the meter (used to calculate the overflow).</param>
        /// <param name="numDecimals">Number of decimals of the meter values (used to calculate the overflow).</param>
        /// <param name="oldValue">Old value of the meter.</param>
        /// <param name="newValue">New value of the meter.</param>
        /// <param name="factor">Constant that should be multiplied with the calculated
        /// consumption (example: 0,01 means that consumption must be divided by 100).</param>
        /// <param name="allowOverflow">If set to 'true', an overflow will be calculated
        /// by (1 * x[numDigits]) - (oldValue - newValue).</param>
        /// <returns>Consumption.</returns>
        public static decimal CalculateConsumption(int numDigits, int numDecimals, decimal oldValue, decimal newValue,
            decimal factor, bool allowOverflow)
        {
            // The factor is applied after any rollover correction, so rollover is worked out in
            // raw meter units.
            return CalculateDifference(numDigits, numDecimals, oldValue, newValue, allowOverflow) * factor;
        }

        /// <summary>
        /// Creates a string describing the calculation with overflow.
        /// </summary>
        /// <param name="numDigits">Number of digits of the meter (used to calculate the overflow).</param>
        /// <param name="numDecimals">Number of decimals of the meter values (used to calculate the overflow).</param>
        /// <param name="oldValue">Old value of the meter.</param>
        /// <param name="newValue">New value of the meter.</param>
        /// <param name="factor">Constant that should be multiplied with the calculated
        /// consumption (example: 0,01 means that consumption must be divided by 100).</param>
        /// <param name="allowOverflow">If set to 'true', an overflow will be calculated
        /// by (1 * x[numDigits]) - (oldValue - newValue).</param>
        /// <returns>Calculation description.</returns>
        public static string CreateCalculationFormula(int numDigits, int numDecimals, decimal oldValue, decimal newValue,
            decimal factor, bool allowOverflow)
        {
            // Meter values are formatted with numDecimals decimals and the factor with two
            // decimals.
            string numDecimalsStr = "N" + numDecimals.ToString();
            decimal result = CalculateDifference(numDigits, numDecimals, oldValue, newValue, allowOverflow);
            string formula = "";
            if (oldValue != decimal.MinValue && newValue != decimal.MinValue)
            {
                result = newValue - oldValue;
                if (result < 0)
                {
                    decimal overflow = (decimal)Math.Pow(10, (numDigits - numDecimals));
                    result = overflow + result; // -> x Digits
                    // The formula ends with "= ", so the result has to be appended by whoever uses
                    // it.
                    formula = string.Format("(({0:N} - {2:" + numDecimalsStr + "}) + {1:" + numDecimalsStr + "}) * {3:F2} = ", overflow, newValue, oldValue, factor);
                }
                else
                {
                    formula = string.Format("({0:" + numDecimalsStr + "} - {1:" + numDecimalsStr + "}) * {2:F2} = ", newValue, oldValue, factor);
                }
            }
            else
            {
                // "-" is shown when either reading is missing.
                formula = "-";
            }

            return formula;
        }

        /// <summary>
        /// Creates a data table for alternate data using a data table with meter values.
        /// </summary>
        /// <param name="timeStampOfLastPeriodValue">Date of the previous load profile value (non load profile values are skipped).</param>
        /// <param name="periodLength">Period length in minutes.</param>
        /// <param name="newMeterValues">Data table with the expected columns:<br/>
        /// 'TimeStamp' (type: DateTime, NOT NULL!),<br/>
        /// 'Value' (type: Decimal, NOT NULL!),<br/>
        /// 'Status' (type: String (1), NOT NULL!).
        /// </param>
        /// <returns>Data table with load profile values.</returns>
        public static DataTable CreateAlternateDataFromFeedValues(DateTime timeStampOfLastPeriodValue, short periodLength, DataTable newMeterValues)
        {
            DataTable dataTable = CreateDataTable();
            foreach (DataRow row in newMeterValues.Rows)
            {
                DateTime timeStamp = row.Field<DateTime>("TimeStamp");

                // Rounded timestamps are compared here. Rows rounding into a period at or before
                // the last existing one are skipped.
                DateTime valueTimeStamp = NormaliseTimestamp(timeStamp, periodLength);

                // Skip already existing values
                if (valueTimeStamp <= NormaliseTimestamp(timeStampOfLastPeriodValue, periodLength))
                {
                    continue;
                }

                decimal value = row.Field<decimal>("Value");
                DataRow newRow = dataTable.NewRow();
                // The original, unrounded timestamp is stored, and the start is one period
                // earlier.
                newRow["TimeStamp"] = timeStamp;
                newRow["StartTimeStamp"] = timeStamp.AddMinutes(-periodLength);
                newRow["Value"] = value;
                newRow["Status"] = StatusFlag.EnsureVe4Status(StatusFlag.FromChar(row.Field<string>("Status")[0])).Status.ToString();
                dataTable.Rows.Add(newRow);
            }
            return dataTable;
        }

        /// <summary>
        /// Create a data table with empty missing values for a period between two timestamps
        /// (that means: the timestamps passed to <see cref="CreateMissingValues"/>
        /// will not be included in the data table).
        /// </summary>
        /// <param name="firstDate">Begin of the period of missing data 
        /// (this value will not be included. The period begins one periodLength later).</param>
        /// <param name="lastDate">End of the period of missing data
        /// (this value will not be included. The period ends exactly on this date).</param>
        /// <param name="timeStampOfLastPeriodValue">Last period value time stamp.</param>
        /// <param name="periodLength">Period length in minutes.</param>
        /// <returns>Data table with load profile values (empty).</returns>
        public static DataTable CreateMissingValues(DateTime firstDate, DateTime lastDate, DateTime timeStampOfLastPeriodValue, short periodLength)
        {
            if (periodLength < 1)
            {
                throw new ArgumentOutOfRangeException("periodLength", "Parameter periodLength must be greater than 0!");
            }

            DataTable dataTable = CreateDataTable();

            TimeSpan timeDifference = new TimeSpan(firstDate.Ticks - timeStampOfLastPeriodValue.Ticks);
            // Rows are produced only when firstDate lies more than one full period after the last
            // existing period.
            if (timeDifference.TotalMinutes > periodLength)
            {
                // Rows run from the period after the last existing one up to, but not including,
                // lastDate.
                for (DateTime d = timeStampOfLastPeriodValue.AddMinutes(periodLength); d < lastDate; d = d.AddMinutes(periodLength))
                {
                    DataRow dataRow = dataTable.NewRow();
                    dataRow["TimeStamp"] = d;
                    dataRow["StartTimeStamp"] = d.AddMinutes(-periodLength);
                    dataRow["Value"] = 0;
                    dataRow["Status"] = StatusFlag.VE4_MISSING.Status;
                    dataTable.Rows.Add(dataRow);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Create a new load profile result table containing the given loadProfileValues and alternate data if the values contain
        /// non-existent values. This method assumens that the last load profile value corresponds to the <paramref name="timeStampOfLastPeriodValue"/>.
        /// </summary>
        /// <param name="periodLength">The period length of the meter values. This must be the highest common value that matches all OBIS-X values.</param>
        /// <param name="dataTable">The meter values to create the load profile values from.</param>
        /// <param name="calculateAverage">Flag indicating if the alternate values should be calculated using the average value of existing values (true) or by adding the values of existing values (false)..</param>
        /// <param name="fillGaps">Flag indicating if gaps in meter values should be filled with alternate data (true) or not.</param>
        /// <param name="interpolate">Flag indicating if alternate values should be replaced by interpolated values (true) or not. Interpolation is not possible if more than two hours of meter values is missing (120/periodLength).</param>
        /// <param name="fillStart">Flag indicating if a gap in the beginning of the meter values should be filled with empty missing values after the final procesing (true) or not (false).</param>
        /// <param name="fillEnd">Flag indicating if a gap at the end of the meter values should be filled with empty missing values after the final procesing (true) or not (false).</param>
        /// <param name="firstDateUtc">The date when the meter values begin. Set to MaxValue if unknown.</param>
        /// <param name="lastDateUtc">The date when the meter values end. Set to MinValue if unknown.</param>
        /// <returns>A data table with the columns StartTimeStamp (DateTime), TimeStamp (DateTime!), Value (decimal), Status (string) and optionally ID (long) with existing values or alternate data replacing
        /// existing values.</returns>
        public static DataTable CreateValidOrAlternateDataFromDataTable(
            short periodLength,
            DataTable dataTable,
            bool calculateAverage,
            bool fillGaps,
            bool interpolate,
            bool fillStart,
            bool fillEnd,
            DateTime firstDateUtc,
            DateTime lastDateUtc
        )
        {
            if (periodLength < 1)
            {
                throw new ArgumentOutOfRangeException("periodLength", "Parameter periodLength must be greater than 0!");
            }
            try
            {
                // MaxValue and MinValue mean "unknown" and are left unrounded. The start is
                // rounded down and the end rounded up, so both limits cover the whole data range.
                if (firstDateUtc != DateTime.MaxValue)
                {
                    firstDateUtc = NormaliseTimestampToLowerValue(firstDateUtc, periodLength);
                }
                if (lastDateUtc != DateTime.MinValue)
                {
                    lastDateUtc = NormaliseTimestampToUpperValue(lastDateUtc, periodLength);
                }

                var containsIdColumn = tableContainsIdColumn(dataTable);
                var containsStartTimeStampColumn = tableContainsStartTimestampColumn(dataTable);

                // With no rows, the input table itself receives the missing rows and is returned.
                // Both limits must be known for this loop to produce anything sensible.
                if (dataTable.Rows.Count == 0)
                {
                    if (fillStart && fillEnd)
                    {
                        for (DateTime d = firstDateUtc; d <= lastDateUtc; d = d.AddMinutes(periodLength))
                        {
                            appendMissingRow(dataTable, containsStartTimeStampColumn, d, periodLength);
                        }
                    }
                    return dataTable;
                }
                // The result is built in a copy with the same columns. Sorting the view orders the
                // reading without moving the rows in the source table.
                DataTable newDataTable = dataTable.Clone();
                DataView view = dataTable.DefaultView;
                view.Sort = "TimeStamp ASC";

                var firstRow = view[0];
                var lastRow = view[view.Count - 1];

                DateTime minDate = (DateTime)firstRow["TimeStamp"];
                DateTime maxDate = (DateTime)lastRow["TimeStamp"];
                DateTime tempFirstDateUtc = firstDateUtc;

                // Missing rows are added from the rounded start until the first data timestamp.
                while (fillStart &&
                    minDate > tempFirstDateUtc)
                {
                    appendMissingRow(newDataTable, containsStartTimeStampColumn, tempFirstDateUtc, periodLength);
                    tempFirstDateUtc = tempFirstDateUtc.AddMinutes(periodLength);
                }

                DataRowView tmpRow = null;
                decimal tmpValue = 0;
                char tmpStatus = ' ';
                long id = 0;

                for (int i = 0; i < view.Count; i++)
                {
                    tmpRow = view[i];
                    tmpValue = Convert.ToDecimal(tmpRow["Value"]);
                    tmpStatus = Convert.ToString(tmpRow["Status"])[0];
                    if (containsIdColumn)
                    {
                        try
                        {
                            // An ID that cannot be converted keeps the previous row's ID.
                            id = Convert.ToInt64(tmpRow["ID"]);
                        }
                        catch
                        {
                            ; // Ignore this error
                        }
                    }
                    DateTime ts = (DateTime)tmpRow["TimeStamp"];
                    ts = NormaliseTimestamp(ts, periodLength);
                    if (i > 0)
                    {
                        DateTime oldTs = (DateTime)view[i - 1]["TimeStamp"];
                        oldTs = NormaliseTimestamp(oldTs, periodLength);
                        DateTime tempTS = oldTs.AddMinutes(periodLength);
                        // A row that rounds into a period already taken is merged with the rows
                        // after it until one reaches the next free period. Their values are
                        // summed, or averaged when calculateAverage is set, and the status is at
                        // least VE4_ALTERNATE.
                        if (ts < tempTS)
                        {
                            // Skip already processed meter values
                            if (i + 1 >= view.Count)
                            {
                                break;
                            }

                            tmpStatus = StatusFlag.Max(StatusFlag.VE4_ALTERNATE, StatusFlag.FromChar(tmpStatus)).Status;
                            int cnt = 0;
                            while (ts < tempTS && cnt + i + 1 < view.Count)
                            {
                                // This walks forward through the view, so cnt counts the extra
                                // rows that were merged.
                                tmpRow = view[++cnt + i];
                                ts = (DateTime)tmpRow["TimeStamp"];
                                tmpValue += Convert.ToDecimal(tmpRow["Value"]);
                                var _k = Convert.ToString(tmpRow["Status"])[0];
                                tmpStatus = StatusFlag.Max(StatusFlag.FromChar(tmpStatus), StatusFlag.FromChar(_k)).Status;
                            }
                            // The last rows all fall into a period already taken: they are dropped,
                            // as a single last duplicate is above.
                            if (ts < tempTS)
                            {
                                break;
                            }

                            tmpValue = calculateAverage ? tmpValue / (cnt + 1) : tmpValue;
                            // The merged rows have been consumed and are not visited again.
                            i += cnt;        // Skip already processed meter values
                        }
                        else if (ts > tempTS)
                        {
                            // Without fillGaps, any gap ends the whole run with an exception.
                            if (!fillGaps)
                            {
                                throw new InvalidTimeSequenceException(periodLength, oldTs, tempTS, ts);
                            }

                            // Each missing period before the current row gets a zero-valued row
                            // with the missing status.
                            while (ts > tempTS)
                            {
                                appendMissingRow(newDataTable, containsStartTimeStampColumn, tempTS, periodLength);
                                tempTS = tempTS.AddMinutes(periodLength);
                            }
                        }
                    }

                    StatusFlag statusFlag = StatusFlag.FromChar(tmpStatus);
                    // The status is passed through EnsureVe4Status before it is written.
                    statusFlag = StatusFlag.EnsureVe4Status(statusFlag);
                    DataRow newRow = newDataTable.NewRow();

                    if (containsStartTimeStampColumn)
                    {
                        newRow["StartTimeStamp"] = ts.AddMinutes(-periodLength);
                    }
                    newRow["TimeStamp"] = ts;
                    newRow["Value"] = tmpValue;
                    newRow["Status"] = statusFlag.Status.ToString();
                    if (containsIdColumn)
                    {
                        newRow["ID"] = id;
                    }
                    newDataTable.Rows.Add(newRow);
                }
                // End filling starts from the last original timestamp, not from its rounded value.
                tempFirstDateUtc = maxDate;

                // The first added row lies one period after maxDate. The loop stops once
                // lastDateUtc has been reached.
                while (fillEnd && tempFirstDateUtc < lastDateUtc)
                {
                    tempFirstDateUtc = tempFirstDateUtc.AddMinutes(periodLength);
                    appendMissingRow(newDataTable, containsStartTimeStampColumn, tempFirstDateUtc, periodLength);
                }
                if (interpolate)
                {
                    // Ein Zeitraum von max. 2 Stunden (alle Zählertypen!) soll interpoliert werden.
                    int maxMissingHours = 120 / periodLength;

                    view = newDataTable.DefaultView;
                    view.Sort = "TimeStamp ASC";

                    decimal? tmpPreviousValue = null;
                    List<DataRow> missingRows = new List<DataRow>();
                    for (int i = 0; i < view.Count; i++)
                    {
                        tmpRow = view[i];
                        tmpValue = Convert.ToDecimal(tmpRow["Value"]);
                        tmpStatus = Convert.ToString(tmpRow["Status"])[0];
                        // Only runs of unusable rows that are framed by usable rows on both sides
                        // are interpolated. Leading and trailing runs, and runs longer than the
                        // limit, stay unchanged.
                        if (StatusFlag.IsUsable(StatusFlag.FromChar(tmpStatus)))
                        {
                            if (tmpPreviousValue.HasValue &&
                                missingRows.Count > 0 &&
                                missingRows.Count <= maxMissingHours)
                            {
                                createAlternateDataByInterpolation(missingRows, periodLength, tmpPreviousValue.Value, tmpValue);
                            }
                            missingRows = new List<DataRow>();
                            tmpPreviousValue = tmpValue;
                        }
                        else
                        {
                            // The list holds the underlying DataRow objects, so interpolation
                            // writes directly into newDataTable.
                            missingRows.Add(tmpRow.Row);
                        }
                    }
                }

                // Returns a copy sorted by TimeStamp, because rows were appended out of time
                // order.
                view = newDataTable.DefaultView;
                view.Sort = "TimeStamp ASC";
                return view.ToTable();
            }
            catch (Exception ex)
            {
                Console.WriteLine("FEHLER: " + ex);
                throw;
            }
        }

        /// <summary>
        /// Adds a zero-valued row with the missing status. StartTimeStamp is set only when the
        /// table has that column.
        /// </summary>
        private static void appendMissingRow(DataTable dataTable,
            bool startTimeStampColumnExists,
            DateTime tempFirstDateUtc,
            short periodLength)
        {
            DataRow newRow = dataTable.NewRow();
            if (startTimeStampColumnExists)
            {
                newRow["StartTimeStamp"] = tempFirstDateUtc.AddMinutes(-periodLength);
            }
            newRow["TimeStamp"] = tempFirstDateUtc;
            newRow["Value"] = 0;
            newRow["Status"] = StatusFlag.VE4_MISSING.Status;
            dataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// Each missing row moves the remaining distance divided by the number of steps left.
        /// Example from 10 to 20 with two missing rows: 10 + 10/3 = 13.333, then 13.333 + 6.667/2 =
        /// 16.667. The returned array is always empty.
        /// </summary>
        private static string[] createAlternateDataByInterpolation(
            List<DataRow> missingRows,
            short periodLength,
            decimal previousValue,
            decimal nextValue)
        {
            int idx_start = 0;
            int idx_end = 0 + missingRows.Count;
            int idx_end_allsize = idx_end;

            DateTime date_start = (DateTime)missingRows[0]["TimeStamp"];
            date_start = date_start.AddMinutes(-periodLength);
            DateTime date_end = (DateTime)missingRows[missingRows.Count - 1]["TimeStamp"];
            date_end = date_end.AddMinutes(periodLength);

            List<string> result = new List<string>();
            decimal newValue;
            decimal oldValue;

            Console.WriteLine("Interpolation:");
            Console.WriteLine(string.Format("{0} {1:F3}", new DateTime(date_start.Ticks, DateTimeKind.Utc).ToLocalTime(), previousValue));

            newValue = nextValue;
            oldValue = previousValue;
            decimal meterValue = 0m;

            for (int i = idx_start; i < idx_end; i++)
            {
                meterValue = (decimal)missingRows[i]["Value"];
                // idx_end_allsize + 1 - i is the number of steps still left to reach nextValue.
                newValue = oldValue + ((nextValue - oldValue) / (idx_end_allsize + 1 - i));
                missingRows[i]["Value"] = newValue;
                missingRows[i]["Status"] = StatusFlag.VE4_ALTERNATE.Status;

                DateTime ts = (DateTime)missingRows[i]["TimeStamp"];
                ts = new DateTime(ts.Ticks, DateTimeKind.Utc).ToLocalTime();
                Console.WriteLine(string.Format("{0} {1:F3} => {2:F3} (Ersatzwert)", ts, meterValue, newValue));
                oldValue = newValue;
            }
            Console.WriteLine(string.Format("{0} {1:F3}", new DateTime(date_end.Ticks, DateTimeKind.Utc).ToLocalTime(), nextValue));

            return result.ToArray();
        }

        /// <summary>
        /// Turns load profile values into cumulative readings and spreads them back onto the target
        /// period grid. The last returned table holds those cumulative readings.
        /// </summary>
        public static DataTable[] CreateAlternateData(
            DataTable loadProfileValues, 
            short targetPeriodLength,
            DateTime timeStampOfLastPeriodValue, int precision = 3)
        {
            DataTable table0 = CreateDataTable();
            decimal sum = 0;
            Dictionary<long, DataRow> rows = new Dictionary<long, DataRow>();

            for (int i = 0; i < loadProfileValues.Rows.Count; i++)
            {
                DataRow row = loadProfileValues.Rows[i];

                DateTime timeStamp = row.Field<DateTime>("TimeStamp");
                DateTime startTimeStamp = row.Field<DateTime>("StartTimeStamp");
                decimal newValue = row.Field<decimal>("Value");
                string status = row.Field<string>("Status");
                // sum is a running total, so each row stored below behaves like a meter reading.
                sum += newValue;

                // Rows are grouped by the end of the target period they fall into.
                DateTime ts = NormaliseTimestampToUpperValue(timeStamp, targetPeriodLength);

                long tsTicks = ts.Ticks;

                if (!rows.ContainsKey(tsTicks))
                {
                    rows.Add(ts.Ticks, createRow(table0, timeStamp, sum, StatusFlag.FromChar(status[0])));
                    continue;
                }

                var r = rows[tsTicks];
                var _ts1 = r.Field<DateTime>("TimeStamp");

                // The kept row keeps its original timestamp. It is replaced by a later row in the
                // same slot unless it already sits exactly on the slot end, in which case later
                // rows in that slot are ignored.
                if (_ts1 != ts)
                {
                    rows.Remove(tsTicks);
                    rows.Add(ts.Ticks, createRow(table0, timeStamp, sum, StatusFlag.FromChar(status[0])));
                    continue;
                }

            }
            foreach (var row in rows.Values)
            {
                table0.Rows.Add(row);
            }

            List<DataTable> dataTables = new List<DataTable>();
            // Rollover is off, so the digit count passed here is never read.
            dataTables.AddRange(
                CreateAlternateDataFromMeterValues(timeStampOfLastPeriodValue, targetPeriodLength, table0,
                false, 1.0m, int.MinValue, 2, precision)
            );

            dataTables.Add(table0);
            return dataTables.ToArray();
        }

        public static DataTable GetAlternateDataLoadProfile(
                DataTable loadProfileValues,
                short targetPeriodLength,
                DateTime timeStampOfLastPeriodValue, int precision = 3)
        {
            DataTable[] tables = null;
            {
                try
                {
                    tables = CreateAlternateData(loadProfileValues, targetPeriodLength,
                        timeStampOfLastPeriodValue, precision);
                    // The last table holds the cumulative readings, not period values, so it is
                    // left out of the result.
                    tables = tables.Take(tables.Length - 1).ToArray();

                    DataTable table = CreateDataTable();
                    for (int i = 0; i < tables.Length; i++)
                    {
                        DataTable t = tables[i];
                        DataRowCollection values = t.Rows;
                        for (int j = 0; j < values.Count; j++)
                        {
                            DataRow row = values[j];

                            DateTime timeStamp = row.Field<DateTime>("TimeStamp");
                            DateTime startTimeStamp = row.Field<DateTime>("StartTimeStamp");
                            decimal newValue = row.Field<decimal>("Value");
                            string status = row.Field<string>("Status");

                            // Rows are copied into a new table, so disposing the source tables
                            // afterwards does not affect the result.
                            table.Rows.Add(createRow(table, timeStamp, newValue, StatusFlag.FromChar(status[0])));
                        }
                    }
                    return table;
                }
                finally
                {
                    if (tables != null)
                        foreach (var t in tables)
                        {
                            t?.Dispose();
                        }
                }
            }
        }

        /// <summary>
        /// Only TimeStamp, Value and Status are set. StartTimeStamp stays null, which the column
        /// allows.
        /// </summary>
        private static DataRow createRow(DataTable table, DateTime timeStamp, decimal value,
            StatusFlag statusFlag)
        {
            DataRow newRow = table.NewRow();
            newRow["TimeStamp"] = timeStamp;
            newRow["Value"] = value;
            newRow["Status"] = statusFlag.Status.ToString();
            return newRow;
        }

        /// <summary>
        /// Creates a load profile data table as expected by the methods in this class.
        /// </summary>
        /// <returns>Data table with the expected columns:<br/>
        /// 'TimeStamp' (type: DateTime, NOT NULL!),<br/>
        /// 'Value' (type: Decimal, NOT NULL!),<br/>
        /// 'Status' (type: String (1), NOT NULL!).
        /// </returns>
        public static DataTable CreateDataTable()
        {
            DataColumn timeStamp = new DataColumn()
            {
                ColumnName = "TimeStamp",
                DataType = typeof(DateTime),
                AllowDBNull = false
            };
            // StartTimeStamp may be null, because several builders leave it unset.
            DataColumn startTimeStamp = new DataColumn()
            {
                ColumnName = "StartTimeStamp",
                DataType = typeof(DateTime),
                AllowDBNull = true
            };
            DataColumn value = new DataColumn()
            {
                ColumnName = "Value",
                DataType = typeof(decimal),
                AllowDBNull = false
            };
            DataColumn status = new DataColumn()
            {
                ColumnName = "Status",
                DataType = typeof(string),
                AllowDBNull = false
            };
            DataColumn obisGroupA = new DataColumn()
            {
                ColumnName = "ObisGroupA",
                DataType = typeof(byte),
                AllowDBNull = true
            };
            DataColumn obisGroupB = new DataColumn()
            {
                ColumnName = "ObisGroupB",
                DataType = typeof(byte),
                AllowDBNull = true
            };
            DataColumn obisGroupC = new DataColumn()
            {
                ColumnName = "ObisGroupC",
                DataType = typeof(byte),
                AllowDBNull = true
            };
            DataColumn obisGroupD = new DataColumn()
            {
                ColumnName = "ObisGroupD",
                DataType = typeof(byte),
                AllowDBNull = true
            };
            DataColumn obisGroupE = new DataColumn()
            {
                ColumnName = "ObisGroupE",
                DataType = typeof(byte),
                AllowDBNull = true
            };
            DataColumn obisGroupF = new DataColumn()
            {
                ColumnName = "ObisGroupF",
                DataType = typeof(byte),
                AllowDBNull = true
            };
            DataTable dataTable = new DataTable();
            dataTable.Columns.AddRange(new DataColumn[] { timeStamp, startTimeStamp, value, status, obisGroupA, obisGroupB, obisGroupC, obisGroupD, obisGroupE, obisGroupF });

            return dataTable;
        }

        private static bool tableContainsStartTimestampColumn(DataTable table)
        {
            return table.Columns.Contains("StartTimeStamp");
        }

        private static bool tableContainsIdColumn(DataTable table)
        {
            return table.Columns.Contains("ID");
        }
    }
}
