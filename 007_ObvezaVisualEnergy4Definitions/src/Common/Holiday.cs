/*
 * Builds dated holidays for a given year and groups them into named calendars. Fixed-date holidays
 * come straight from month and day, while movable ones are offsets from Easter Sunday, which
 * GetEasterSundayDate works out with integer arithmetic; Labor Day depends on a culture name, and
 * the day of penance searches for a Wednesday in November. HolidayCalendar gathers twelve holidays
 * per year through one private list builder that every public factory overload ends in. Each
 * holiday name carries its year, formatted with the current culture.
 */
#nullable enable

using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections.Generic;

using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
	/// <summary>
	/// Feiertag
	/// </summary>
	public class Holiday : NamedObjectBase
	{
        /// <summary>
        /// DateTime.MinValue marks a holiday made by the parameterless constructor whose date has
        /// not been set yet.
        /// </summary>
        private DateTime date = DateTime.MinValue;

		public Holiday() : base()
		{}

		public Holiday(Guid guid, string name, DateTime date) : base(name, guid)
		{
			this.Date = date;
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Holiday; }
		}

		public DateTime Date
        { get { return date; } set { date = value; } }

		/// <summary>
		/// The DateTime constructor throws ArgumentOutOfRangeException for a year outside 1 to
		/// 9999, so every factory here shares that limit.
		/// </summary>
		public static Holiday AllHallows(int year)
		{
			DateTime date = new DateTime(year, 11, 1);

			Holiday allHallows = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Allerheiligen {0}", year),
				Date = date,
			};

			return allHallows;
		}
		/// <summary>
		/// Easter Sunday plus 39 days always lands on a Thursday; Whit Monday and Corpus Christi
		/// below use offsets of 50 and 60.
		/// </summary>
		public static Holiday AscensionDay(int year)
		{
			Holiday ascensionDay = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Christi Himmelfahrt {0}", year),
				Date = Holiday.GetEasterSundayDate(year).AddDays(39),
			};

			return ascensionDay;
		}
		public static Holiday AssumptionDay(int year)
		{
			DateTime date = new DateTime(year, 8, 15);

			Holiday assumptionDay = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Mariä Himmelfahrt {0}", year),
				Date = date,
			};

			return assumptionDay;
		}
		public static Holiday BoxingDay(int year)
		{
			DateTime date = new DateTime(year, 12, 26);

			Holiday boxingDay = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "2. Weihnachtsfeiertag {0}", year),
				Date = date,
			};

			return boxingDay;
		}
		public static Holiday ChristmasDay(int year)
		{
			DateTime date = new DateTime(year, 12, 25);

			Holiday christmasDay = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "1. Weihnachtsfeiertag {0}", year),
				Date = date,
			};

			return christmasDay;
		}
		public static Holiday CorpusChristi(int year)
		{
			Holiday corpusChristi = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Fronleichnam {0}", year),
				Date = Holiday.GetEasterSundayDate(year).AddDays(60),
			};

			return corpusChristi;
		}
		public static Holiday EasterMonday(int year)
		{
			Holiday easterMonday = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Ostermontag {0}", year),
				Date = Holiday.GetEasterSundayDate(year).AddDays(1),
			};

			return easterMonday;
		}
		public static Holiday Epiphany(int year)
		{
			DateTime date = new DateTime(year, 1, 6);

			Holiday epiphany = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Heilige 3 Könige {0}", year),
				Date = date,
			};

			return epiphany;
		}
		public static Holiday GermanUnificationDay(int year)
		{
			DateTime date = new DateTime(year, 10, 3);

			Holiday germanUnificationDay = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Tag der deutschen Einheit {0}", year),
				Date = date,
			};

			return germanUnificationDay;
		}
		public static Holiday GoodFriday(int year)
		{
			Holiday goodFriday = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Karfreitag {0}", year),
				Date = Holiday.GetEasterSundayDate(year).AddDays(-2),
			};

			return goodFriday;
		}
		public static Holiday LaborDay(int year, CultureInfo cultureInfo)
		{
			// Deutschland: 1. Mai
			// Großbritannien: Erster Montag im Mai
			// USA: Erster Montag im September
			// Kanada: Erster Montag im September

			DateTime date;

			// The match is on the exact culture name, so a variant such as de-AT or a neutral
			// culture such as en falls to the default case and the method returns null instead of
			// a Holiday.
			switch(cultureInfo.Name)
			{
				case "de-DE":
					date = new DateTime(year, 5, 1);
					break;

				// Steps forward from the first of the month until a Monday, which gives the first
				// Monday; if the first is a Thursday, four steps land on the fifth.
				case "en-GB":
					date = new DateTime(year, 5, 1);
					while (date.DayOfWeek != DayOfWeek.Monday)
					{
						date = date.AddDays(1);
					}
					break;

				case "en-US":
					date = new DateTime(year, 9, 1);
					while (date.DayOfWeek != DayOfWeek.Monday)
					{
						date = date.AddDays(1);
					}
					break;

				case "en-CA":
					date = new DateTime(year, 9, 1);
					while (date.DayOfWeek != DayOfWeek.Monday)
					{
						date = date.AddDays(1);
					}
					break;

				default:
					return null;
			}
			Holiday laborDay = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Tag der Arbeit {0}", year),
				Date = date,
			};

			return laborDay;
		}
		public static Holiday NewYear(int year)
		{
			DateTime date = new DateTime(year, 1, 1);

			Holiday newYear = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Neujahr {0}", year),
				Date = date,
			};

			return newYear;
		}
		public static Holiday PenanceDay(int year)
		{
			DateTime date = new DateTime(year, 11, 1);

			// Yields the Wednesday between the 16th and 22nd of November: a Wednesday start jumps
			// straight to the 22nd, and otherwise the search begins at the 15th, which then cannot
			// be a Wednesday, and stops on one of the 16th to 21st.
			if (date.DayOfWeek == DayOfWeek.Wednesday)
			{
				date = date.AddDays(21);
			}
			else
			{
				date = date.AddDays(14);
				while (date.DayOfWeek != DayOfWeek.Wednesday)
				{
					date = date.AddDays(1);
				}
			}

			Holiday penanceDay = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Buss und Bettag {0}", year),
				Date = date,
			};

			return penanceDay;
		}
		public static Holiday WhitMonday(int year)
		{
			Holiday whitMonday = new Holiday()
			{
				Name = String.Format(CultureInfo.CurrentCulture, "Pfingstmontag {0}", year),
				Date = Holiday.GetEasterSundayDate(year).AddDays(50),
			};

			return whitMonday;
		}

		/// <summary>
		/// Computes Easter Sunday in the Gregorian calendar using only integer division and
		/// remainder: golden number and century feed the solar and lunar corrections, the epact
		/// sets a start day, and the last step advances it to a Sunday. Traced for 2024:
		/// goldenNumber 11, century 21, solarCorrection 3, lunarCorrection 1, weekdayOffset 2517,
		/// epact 19, day 25, then 25 + 7 - 2542 % 7 = 31, which stays in month 3.
		/// </summary>
		private static DateTime GetEasterSundayDate(int year)
		{
			int goldenNumber = year % 19 + 1;
			int century = year / 100 + 1;
			int solarCorrection = 3 * century / 4 - 12;
			int lunarCorrection = (8 * century + 5) / 25 - 5;
			int weekdayOffset = year * 5 / 4 - solarCorrection - 10;
			int epact = (goldenNumber * 11 + 20 + lunarCorrection - solarCorrection) % 30;
			// Epact 24, or 25 with a golden number above 11, is raised by one, which moves the
			// start day one day earlier.
			if ((epact == 25 & goldenNumber > 11) | epact == 24)
			{
				epact++;
			}
			// Day counts from the start of March, so values above 31 spill into April; a result
			// under 21 is first moved 30 days later.
			int day = 44 - epact;
			if (day < 21)
			{
				day = day + 30;
			}
			// Adds between one and seven days, so the result is always strictly after the start
			// day, never equal to it.
			day = day + 7 - (weekdayOffset + day) % 7;

			int monat;
			// Day 32 becomes April 1, while day 31 stays in March.
			if (day > 31)
			{
				monat = 4;
				day = day - 31;
			}
			else
			{
				monat = 3;
			}
			return new DateTime(year, monat, day);
		}
	}

	/// <summary>
	/// Stellt einen Feiertagskalender dar
	/// </summary>
	public class HolidayCalendar : List<Holiday>, INamedItem, IObject
    {
		/// <summary>
		/// A calendar made with new and no name set is called Feiertage; the factory overloads
		/// always overwrite it.
		/// </summary>
		private string name = "Feiertage";

        /// <summary>
        /// Each calendar gets a fresh Guid when created.
        /// </summary>
        private Guid guid = Guid.NewGuid();

		public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}
		public ObjectType ObjectType
		{
			get { return ObjectType.HolidayCalendar; }
		}
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Erstellt einen gregorianischen Kalender mit allen Feiertagen
		/// </summary>
		/// <param name="year">Jahr</param>
		/// <returns></returns>
		public static HolidayCalendar CreateGregorianCalendar(int year)
		{
			return CreateGregorianCalendar(year, "Gregorianischer Kalender");
		}
		/// <summary>
		/// Erstellt einen gregorianischen Kalender mit allen Feiertagen
		/// </summary>
		/// <param name="year">Jahr</param>
		/// <param name="name">Name des Kalenders</param>
		/// <returns></returns>
		public static HolidayCalendar CreateGregorianCalendar(int year, string name)
		{
			HolidayCalendar holidayCalendar = new HolidayCalendar()
			{
				Name = name,
			};
			// AddRange appends the twelve holidays in the builder's order, which is not
			// chronological: Easter Monday comes before Good Friday, and New Year sits in the
			// middle.
			holidayCalendar.AddRange(CreateHolidaysForGregorianCalendar(year));

			return holidayCalendar;
		}
		private static List<Holiday> CreateHolidaysForGregorianCalendar(int year)
		{
			List<Holiday> holidays = new List<Holiday>()
			{
				Holiday.EasterMonday(year),
				Holiday.GoodFriday(year),
				Holiday.AscensionDay(year),
				Holiday.WhitMonday(year),
				Holiday.CorpusChristi(year),
				Holiday.PenanceDay(year),
				Holiday.AllHallows(year),
				Holiday.NewYear(year),
				Holiday.Epiphany(year),
				Holiday.AssumptionDay(year),
				Holiday.ChristmasDay(year),
				Holiday.BoxingDay(year),
			};

			return holidays;
		}

		/// <summary>
		/// Erstellt einen gregorianischen Kalender mit allen Feiertagen
		/// </summary>
		/// <param name="years">Jahre</param>
		/// <returns></returns>
		public static HolidayCalendar CreateGregorianCalendar(int[] years)
		{
			return CreateGregorianCalendar(years, "Gregorianischer Kalender");
		}
		/// <summary>
		/// Erstellt einen gregorianischen Kalender mit allen Feiertagen
		/// </summary>
		/// <param name="years">Jahre</param>
		/// <param name="name">Name des Kalenders</param>
		/// <returns></returns>
		public static HolidayCalendar CreateGregorianCalendar(int[] years, string name)
		{
			HolidayCalendar holidayCalendar = new HolidayCalendar()
			{
				Name = name,
			};

			// Years are taken in array order without checks, so a repeated year adds its twelve
			// holidays twice, and an empty array yields a calendar with only a name.
			foreach (int year in years) 
			{ 
				holidayCalendar.AddRange(CreateHolidaysForGregorianCalendar(year));
			}

			return holidayCalendar;
		}
	}
}
