/*
 * Holds OBIS codes as text constants in the form A-B:C.D.E*F, nested by medium, plus the numeric A
 * value for two media. Within a medium, related codes differ in one field. Because these are
 * const, their values are compiled into calling assemblies, which must be rebuilt when one
 * changes.
 */
namespace Obveza.Utility.Obis
{
	public static class CodeConstants
	{
		/// <summary>
		/// All six fields are zero here, including the last, which every other code sets to 255.
		/// </summary>
		public const string Empty = "0-0:0.0.0*0";

		/// <summary>
		/// Temperature codes share C 128 and differ only in D (128 Avg, 129 Min, 130 Max); the
		/// counter codes share C 132 with the operating-hours load profile and vary E from 0 to 2
		/// for T0 to T2.
		/// </summary>
		public static class Abstract
		{
			public const string CounterOperatinghoursT0 = "0-0:132.129.0*255";

			public const string CounterOperatinghoursT1 = "0-0:132.129.1*255";

			public const string CounterOperatinghoursT2 = "0-0:132.129.2*255";

			public const string LoadprofileHumidityAvg = "0-0:130.128.0*255";

			public const string LoadprofileLuminanceAvg = "0-0:131.128.0*255";

			public const string LoadprofileOperatinghours = "0-0:132.128.0*255";

			public const string LoadprofileState = "0-0:129.128.0*255";

			public const string LoadprofileTemperatureAvg = "0-0:128.128.0*255";

			public const string LoadprofileTemperatureMax = "0-0:128.130.0*255";

			public const string LoadprofileTemperatureMin = "0-0:128.129.0*255";
		}

		/// <summary>
		/// Cold water, cooling, heat in kWh and hot water share C.D 99.1 and differ only in A.
		/// </summary>
		public static class ColdWater
		{
			public const string LoadprofileTotal = "8-1:99.1.0*255";
		}

		public static class Cooling
		{
			public const string Loadprofile = "5-1:99.1.0*255";
		}

		/// <summary>
		/// Energy counters use D 8 and load profiles D 29 with the same C; E is 0 for Total, 1 for
		/// Ht, 2 for Nt, and 1 to 3 for Tarif1 to Tarif3.
		/// </summary>
		public static class Electricity
		{
			public const string CumulatedmaxPExportTotal = "1-1:2.2.0*255";

			public const string CumulatedmaxPImportTotal = "1-1:1.2.0*255";

			public const string CurrentAnyphaseAvg = "1-1:11.5.0*255";

			public const string CurrentAnyphaseMax = "1-1:11.6.0*255";

			public const string CurrentAnyphaseMin = "1-1:11.3.0*255";

			public const string EnergycounterPExportHt = "1-1:2.8.1*255";

			public const string EnergycounterPExportNt = "1-1:2.8.2*255";

			public const string EnergycounterPExportTotal = "1-1:2.8.0*255";

			/// <summary>
			/// Per-phase variants add 20 to the total's C for each phase, so export P 2 becomes 22,
			/// 42 and 62.
			/// </summary>
			public const string EnergycounterPExportTotalL1 = "1-1:22.8.0*255";

			public const string EnergycounterPExportTotalL2 = "1-1:42.8.0*255";

			public const string EnergycounterPExportTotalL3 = "1-1:62.8.0*255";

			public const string EnergycounterPImportHt = "1-1:1.8.1*255";

			public const string EnergycounterPImportNt = "1-1:1.8.2*255";

			public const string EnergycounterPImportTotal = "1-1:1.8.0*255";

			public const string EnergycounterPImportTotalL1 = "1-1:21.8.0*255";

			public const string EnergycounterPImportTotalL2 = "1-1:41.8.0*255";

			public const string EnergycounterPImportTotalL3 = "1-1:61.8.0*255";

			public const string EnergycounterQExportHt = "1-1:4.8.1*255";

			public const string EnergycounterQExportNt = "1-1:4.8.2*255";

			public const string EnergycounterQExportTotal = "1-1:4.8.0*255";

			public const string EnergycounterQExportTotalL1 = "1-1:24.8.0*255";

			public const string EnergycounterQExportTotalL2 = "1-1:44.8.0*255";

			public const string EnergycounterQExportTotalL3 = "1-1:64.8.0*255";

			public const string EnergycounterQImportHt = "1-1:3.8.1*255";

			public const string EnergycounterQImportNt = "1-1:3.8.2*255";

			public const string EnergycounterQImportTotal = "1-1:3.8.0*255";

			public const string EnergycounterQImportTotalL1 = "1-1:23.8.0*255";

			public const string EnergycounterQImportTotalL2 = "1-1:43.8.0*255";

			public const string EnergycounterQImportTotalL3 = "1-1:63.8.0*255";

			/// <summary>
			/// Must match the A field of every code here and ObisGroupA.Electricity, which is also
			/// 1.
			/// </summary>
			public const byte GroupA = 1;

			public const string LoadprofilePExportTotal = "1-1:2.29.0*255";

			/// <summary>
			/// Saving and setpoint variants differ from the total only in B, 128 and 129 instead of
			/// 1.
			/// </summary>
			public const string LoadprofilePImportSavingTotal = "1-128:1.29.0*255";

			public const string LoadprofilePImportSetpointTotal = "1-129:1.29.0*255";

			public const string LoadprofilePImportTarif1 = "1-1:1.29.1*255";

			public const string LoadprofilePImportTarif2 = "1-1:1.29.2*255";

			public const string LoadprofilePImportTarif3 = "1-1:1.29.3*255";

			public const string LoadprofilePImportTotal = "1-1:1.29.0*255";

			public const string LoadprofileQExportTotal = "1-1:4.29.0*255";

			public const string LoadprofileQImportTotal = "1-1:3.29.0*255";
		}

		public static class Heating
		{
			public static class Kg
			{
				public const string Loadprofile = "6-1:3.1.0*255";
			}

			public static class Kwh
			{
				public const string Loadprofile = "6-1:99.1.0*255";
			}
		}

		public static class HotWater
		{
			public const string LoadprofileTotal = "9-1:99.1.0*255";
		}

		/// <summary>
		/// Normvolume codes use C 129 and operating-volume codes C 128; D is 128 for counters, 130
		/// for load profiles and 2 for cumulated max.
		/// </summary>
		public static class NaturalGas
		{
			/// <summary>
			/// Equals ObisGroupA.Gas and the A field of the codes below.
			/// </summary>
			public const byte GroupA = 7;

			public const string EnergycounterNormvolumeTarif1 = "7-1:129.128.1*255";

			public const string EnergycounterNormvolumeTarif2 = "7-1:129.128.2*255";

			public const string EnergycounterNormvolumeTotal = "7-1:129.128.0*255";

			public const string LoadprofileNormvolumeSavingTotal = "7-128:129.130.0*255";

			public const string LoadprofileNormvolumeSetpointTotal = "7-129:129.130.0*255";

			public const string LoadprofileNormvolumeTotal = "7-1:129.130.0*255";

			public const string CumulatedmaxNormvolumeTotal = "7-1:129.2.0*255";

			public const string EnergycounterOperatingvolumeTarif1 = "7-1:128.128.1*255";

			public const string EnergycounterOperatingvolumeTarif2 = "7-1:128.128.2*255";

			public const string EnergycounterOperatingvolumeTotal = "7-1:128.128.0*255";

			public const string LoadprofileOperatingvolumeSavingTotal = "7-128:128.130.0*255";

			public const string LoadprofileOperatingvolumeSetpointTotal = "7-129:128.130.0*255";

			public const string LoadprofileOperatingvolumeTotal = "7-1:128.130.0*255";

			public const string CumulatedmaxOperatingvolumeTotal = "7-1:128.2.0*255";
		}

		public static class Oil
		{
			public static class Ltr
			{
				/// <summary>
				/// A is 16, the value of ObisGroupA.Oil.
				/// </summary>
				public const string LoadprofileTotal = "16-1:128.130.0*255";
			}
		}
	}
}
