/*
 * No member sets a value, so they number 0 to 10 in order; reordering changes stored numbers.
 */
namespace Obveza.Utility.Obis
{
	public enum TransformationType
	{
		EnergyCounterToLoadProfile,

		EnergyFeedToLoadProfile,

		LoadProfileToCumulatedPeriodMax,

		LoadProfileToCumulatedDayMax,

		CosPhi,

		Currency,

		Co2Emission,

		HourSum,

		DaySum,

		MonthSum,

		WeekSum
	}
}
