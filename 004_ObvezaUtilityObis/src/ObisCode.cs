/*
 * Represents a code of six byte groups, A to F, that can be written in short, medium or long text
 * form, together with per-culture names and storage through Database. Text comes in through
 * ParseCode, which first swaps obsolete codes for their replacements, then picks the widest regex
 * that matches and fills the groups; ToString turns the groups back into text in padded or
 * unpadded forms. Culture texts live in a dictionary keyed by culture name, and removed entries
 * wait in a second dictionary until ClearDeletedCultures. Every culture lookup first compares a
 * cached change-log GUID with the database and reloads the code when they differ. Equals compares
 * Format plus the six groups, while == compares the "S" strings.
 */
namespace Obveza.Utility.Obis;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Serialization;

using Obveza.Utility.Obis.SqlClient;

[Serializable]
[DataContract]
public sealed class ObisCode : IOverwriteable<ObisCode>
{
	#region Fields

	/// <summary>
	/// Cultures taken out by RemoveCulture, keyed by culture name; they stay here until
	/// ClearDeletedCultures empties the dictionary.
	/// </summary>
	private Dictionary<string, ObisCodeCulture> deletedCultures = [];

	/// <summary>
	/// Culture texts keyed by the culture name string, such as "de" or "en"; GetCulture looks up
	/// the exact name, then the parent, then "en".
	/// </summary>
	private Dictionary<string, ObisCodeCulture> cultures = [];

	/// <summary>
	/// Not serialized; when it is null, as after data-contract deserialization skips initializers,
	/// Description, Name and ShortName fall back to the thread's current culture.
	/// </summary>
	[XmlIgnore]
	[IgnoreDataMember]
	[ScriptIgnore]
	private CultureInfo currentCulture = CultureInfo.CurrentCulture;

	/// <summary>
	/// Process-wide map from old code strings to their replacement entries, filled once on the
	/// first ParseCode call and not refreshed after that.
	/// </summary>
	private static Dictionary<string, ObsoleteObisCode> obsoleteObisCodes;
	/// <summary>
	/// Zero means unset; the PeriodLength getter may fill it with a default.
	/// </summary>
	private short periodLength;
	private Guid _LastChangeLogInfoGuid;

	#endregion Fields

	#region Constructors

	public ObisCode()
	{
		this.Format = ObisCodeFormat.Long;
		this.Function = AggregateFunction.Sum;
		this.Unit = string.Empty;
		this.AllowReporting = true;
	}

	#endregion Constructors

	/// <summary>
	/// Lazily caches the database change-log GUID, with Guid.Empty meaning not yet read; Reload
	/// resets it to that value, so the next read picks up the current one. GetCulture compares this
	/// cached value with the live one to decide whether to reload.
	/// </summary>
	internal Guid LastChangeLogInfoGuid
	{
		get
		{
			if (_LastChangeLogInfoGuid == Guid.Empty)
				_LastChangeLogInfoGuid = Database.LastChangeLogInfoGuid;

			return _LastChangeLogInfoGuid;
		}
	}

	#region Properties

	/// <summary>
	/// Builds a new all-zero long-format instance on each access, so changing the result never
	/// affects other callers; GroupF is 0 here, while ParseCode gives a missing F the value 255.
	/// </summary>
	public static ObisCode Empty =>
				new ObisCode
				{
					GroupA = 0,
					GroupB = 0,
					GroupC = 0,
					GroupD = 0,
					GroupE = 0,
					GroupF = 0,
					Format = ObisCodeFormat.Long
				};

	public ObisCodeCulture[] DeletedCultures
	    =>
	        [.. this.deletedCultures.Values];

	/// <summary>
	/// Resolves through GetCulture and returns "?" when no entry exists for the culture, its parent
	/// or "en".
	/// </summary>
	[XmlIgnore]
	[IgnoreDataMember]
	[ScriptIgnore]
	public string Description
		=>
			this.CurrentCulture == null
                ? this.GetDescription(CultureInfo.CurrentCulture, "?")
                : this.GetDescription(this.CurrentCulture, "?");

	/// <summary>
	/// Same lookup as Description, returning the culture's Name.
	/// </summary>
	[XmlIgnore]
	[IgnoreDataMember]
	[ScriptIgnore]
	public string Name
		=>
			this.CurrentCulture == null
                ? this.GetName(CultureInfo.CurrentCulture, "?")
                : this.GetName(this.CurrentCulture, "?");

	/// <summary>
	/// Same lookup as Description, returning the culture's ShortName.
	/// </summary>
	[XmlIgnore]
	[IgnoreDataMember]
	[ScriptIgnore]
	public string ShortName
		=>
			this.CurrentCulture == null
                ? this.GetShortName(CultureInfo.CurrentCulture, "?")
                : this.GetShortName(this.CurrentCulture, "?");

	[XmlAttribute("allow-reporting")]
	[DataMember(Name = "allow-reporting")]
	public bool AllowReporting { get; set; }

	[XmlAttribute("calcluate-data")]
	[DataMember(Name = "calcluate-data")]
	public bool CalculateData { get; set; }

	/// <summary>
	/// Reading gives the zero-padded "S" form, e.g. "001-000:001.008.000*255" for a long code.
	/// Setting an empty string zeroes all groups but leaves Format as it was; any other string is
	/// parsed and sets Format too, and invalid text throws from ParseCode.
	/// </summary>
	[XmlAttribute("code")]
	[DataMember(Name = "code")]
	public string Code
	{
		get => this.ToString("S");
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				this.GroupA = Empty.GroupA;
				this.GroupB = Empty.GroupB;
				this.GroupC = Empty.GroupC;
				this.GroupD = Empty.GroupD;
				this.GroupE = Empty.GroupE;
				this.GroupF = Empty.GroupF;
			}
			else
			{
				ParseCode(value, out var format, out var group_a, out var group_b, out var group_c,
					out var group_d, out var group_e, out var group_f);
				this.Format = format;
				this.GroupA = group_a;
				this.GroupB = group_b;
				this.GroupC = group_c;
				this.GroupD = group_d;
				this.GroupE = group_e;
				this.GroupF = group_f;
			}
		}
	}

	/// <summary>
	/// The getter returns a fresh array copy, so callers can enumerate it while the dictionary
	/// changes. The setter replaces all entries, keyed by each item's Culture, and duplicate
	/// culture names make Dictionary.Add throw.
	/// </summary>
	[DataMember]
	public ObisCodeCulture[] Cultures
	{
		get =>
			[.. this.cultures.Values];
		set
		{
			// Data-contract deserialization skips field initializers, so the dictionary may still
			// be null when this setter runs.
			if (this.cultures == null)
				this.cultures = [];
			else
				this.cultures.Clear();

			foreach (var culture in value)
			{
				this.cultures.Add(culture.Culture, culture);
			}
		}
	}

	[XmlIgnore]
	[IgnoreDataMember]
	[ScriptIgnore]
	public CultureInfo CurrentCulture
	{
		get => this.currentCulture;
		set => this.currentCulture = value;
	}

	[XmlAttribute("format")]
	[DataMember(Name = "format")]
	public ObisCodeFormat Format { get; set; }

	[XmlAttribute("function")]
	[DataMember(Name = "function")]
	public AggregateFunction Function { get; set; }

	[XmlAttribute("a")]
	[DataMember(Name = "a")]
	public byte GroupA { get; set; }

	[XmlAttribute("b")]
	[DataMember(Name = "b")]
	public byte GroupB { get; set; }

	[XmlAttribute("c")]
	[DataMember(Name = "c")]
	public byte GroupC { get; set; }

	[XmlAttribute("d")]
	[DataMember(Name = "d")]
	public byte GroupD { get; set; }

	[XmlAttribute("e")]
	[DataMember(Name = "e")]
	public byte GroupE { get; set; }

	[XmlAttribute("f")]
	[DataMember(Name = "f")]
	public byte GroupF { get; set; }

	[XmlAttribute("is-so")]
	[DataMember(Name = "is-so")]
	public bool IsSystemObject { get; set; }

	[XmlAttribute("rating")]
	[DataMember(Name = "rating")]
	public int Rating { get; set; }

	[XmlAttribute("tariff")]
	[DataMember(Name = "tariff")]
	public byte Tariff { get; set; }

	[XmlAttribute("type")]
	[DataMember(Name = "type")]
	public ObisCodeType Type { get; set; }

	[XmlAttribute("unit")]
	[DataMember(Name = "unit")]
	public string Unit { get; set; }

	/// <summary>
	/// On read, a zero value is filled for load-profile and cumulated-period-max types from
	/// GetDefaultPeriodLength: 15 for the two M-Bus group A values and 60 for every other group.
	/// The default is stored in the field, so later reads and serialization see it; other types
	/// keep zero.
	/// </summary>
	[XmlAttribute("pl")]
	[DataMember(Name = "pl")]
	public short PeriodLength
	{
		get
		{
			if (periodLength == 0)
			{
				if (Type == ObisCodeType.LoadProfile || Type == ObisCodeType.CumulatedPeriodMax)
				{
					periodLength = GetDefaultPeriodLength((ObisGroupA)GroupA);
				}
			}
			return periodLength;
		}
		set => periodLength = value;
	}

	[XmlAttribute("interval")]
	[DataMember(Name = "interval")]
	public ObisIntervals Interval { get; set; }

	#endregion Properties

	/// <summary>
	/// The patterns have no anchors, so a long code also matches the medium and short patterns, and
	/// callers must test them from widest to narrowest. Each group accepts up to three digits, so a
	/// value such as 300 passes the regex but makes Convert.ToByte throw an OverflowException in
	/// ParseCode.
	/// </summary>
	public readonly static string RegexPatternFull = @"(?<A>\d{1,3})\-(?<B>\d{1,3}):(?<C>\d{1,3})\.(?<D>\d{1,3})\.(?<E>\d{1,3})\*(?<F>\d{1,3})";

	public readonly static string RegexPatternMedium = @"(?<A>\d{1,3})\-(?<B>\d{1,3}):(?<C>\d{1,3})\.(?<D>\d{1,3})\.(?<E>\d{1,3})";

	public readonly static string RegexPatternShort = @"(?<A>\d{1,3})\-(?<B>\d{1,3}):(?<C>\d{1,3})\.(?<D>\d{1,3})";

	#region Methods

	public static ObisCode[] All() => Database.GetCodes();

	/// <summary>
	/// Parses without a database lookup and swallows every parse error, returning a fresh Empty
	/// instead. The parsed format is not copied, so the result keeps the constructor's Long format
	/// and shows all six groups, with F as 255 when the input had none.
	/// </summary>
	public static ObisCode CreateCode(string code)
	{
		try
		{
			ParseCode(code, out var format, out var group_a, out var group_b, out var group_c,
				out var group_d, out var group_e, out var group_f);
			return new ObisCode
			{
				GroupA = group_a,
				GroupB = group_b,
				GroupC = group_c,
				GroupD = group_d,
				GroupE = group_e,
				GroupF = group_f
			};
		}
		catch
		{
		}

		return Empty;
	}

	/// <summary>
	/// Null or empty input gives Empty. A database match is returned as found; otherwise the text
	/// is parsed into a new unsaved instance, and text that cannot be parsed also ends as Empty.
	/// </summary>
	public static ObisCode FindOrCreateCode(string code)
	{
		if (string.IsNullOrEmpty(code))
			return Empty;

		var result = FindCode(code);
		// == compares "S" strings, so a found code whose groups and format match Empty's all-zero
		// long form is treated as not found.
		if (result == Empty)
			return CreateCode(code);

		return result;
	}

	/// <summary>
	/// Unlike CreateCode, this lets parse errors reach the caller. The lookup starts at the width
	/// written in the text and then tries other widths: a short code tries four, five, then six
	/// groups; a medium code tries five then six; a long code tries six then five. Groups left out
	/// of the text use ParseCode's defaults, E as 0 and F as 255.
	/// </summary>
	public static ObisCode FindCode(string code)
	{
		if (string.IsNullOrEmpty(code))
			return Empty;

		ParseCode(code, out var format, out var group_a, out var group_b, out var group_c,
			out var group_d, out var group_e, out var group_f);

		ObisCode result;
		switch (format)
		{
			case ObisCodeFormat.Short:
				result = Database.GetCode(group_a, group_b, group_c, group_d) ??
					Database.GetCode(group_a, group_b, group_c, group_d, group_e) ??
					Database.GetCode(group_a, group_b, group_c, group_d, group_e, group_f);

				break;

			case ObisCodeFormat.Medium:
				result = Database.GetCode(group_a, group_b, group_c, group_d, group_e) ??
					Database.GetCode(group_a, group_b, group_c, group_d, group_e, group_f);

				break;

			case ObisCodeFormat.Long:
				result = Database.GetCode(group_a, group_b, group_c, group_d, group_e, group_f) ??
					Database.GetCode(group_a, group_b, group_c, group_d, group_e);

				break;

			default:
				throw new Exception(Properties.Resources.WrongObisCodeFormat);
		}

		return result ?? Empty;
	}

	public static ObisCode FindCode(byte groupA, byte groupB, byte groupC, byte groupD)
		=> Database.GetCode(groupA, groupB, groupC, groupD) ?? Empty;

	public static ObisCode FindCode(byte groupA, byte groupB, byte groupC, byte groupD, byte groupE)
		=> Database.GetCode(groupA, groupB, groupC, groupD, groupE) ?? Empty;

	public static ObisCode FindCode(byte groupA, byte groupB, byte groupC, byte groupD, byte groupE, byte groupF)
		=> Database.GetCode(groupA, groupB, groupC, groupD, groupE, groupF) ?? Empty;

	public static ObisCode[] FindCodes(ObisGroupA obisGroupA) => Database.GetCodes(obisGroupA);

	public static ObisCode[] FindCodes(ObisCodeType type) => Database.GetCodes(type);

	public static ObisCode[] FindCodes(ObisGroupA obisGroupA, ObisCodeType type)
		=> Database.GetCodes(obisGroupA, type);

	/// <summary>
	/// The string is encoded as UTF-16 bytes; DataContractJsonSerializer detects the encoding from
	/// the stream.
	/// </summary>
	public static ObisCode FromJson(string json)
	{
		var serializer = new DataContractJsonSerializer(typeof(ObisCode));
		using var stream = new MemoryStream(Encoding.Unicode.GetBytes(json));

		return (ObisCode)serializer.ReadObject(stream);
	}

	public static ObisCode FromXml(string xml)
	{
		var xo = new XmlSerializer(typeof(ObisCode));
		ObisCode result;
		using (var sr = new StringReader(xml))
			result = (ObisCode)xo.Deserialize(sr);

		return result;
	}

	/// <summary>
	/// Looks up the code that shares A and C to F with the given one but has group B set to the
	/// numeric value of type; returns Empty when there is none.
	/// </summary>
	public static ObisCode GetDerivedCode(ObisCode code, ObisCodeType type)
		=> FindCode(code.GroupA, (byte)type, code.GroupC, code.GroupD, code.GroupE, code.GroupF);

	/// <summary>
	/// The order matters because the patterns have no anchors: "1-0:1.8.0*255" matches all three
	/// and is Long, "1-0:1.8.0" is Medium, and "1-0:1.8" is Short. Text with no match, such as
	/// "1.8.0", is Invalid.
	/// </summary>
	public static ObisCodeFormat GetObisCodeFormat(string kennzahl)
	{
		var fullRegex = new Regex(RegexPatternFull);
		if (fullRegex.IsMatch(kennzahl))
			return ObisCodeFormat.Long;

		var mediumRegex = new Regex(RegexPatternMedium);
		if (mediumRegex.IsMatch(kennzahl))
			return ObisCodeFormat.Medium;

		var shortRegex = new Regex(RegexPatternShort);
		if (shortRegex.IsMatch(kennzahl))
			return ObisCodeFormat.Short;

		return ObisCodeFormat.Invalid;
	}

	public static bool IsNullOrEmpty(ObisCode obisCode)
	{
		if (obisCode == null)
			return true;

		return obisCode.IsEmpty();
	}

	/// <summary>
	/// Two nulls are equal, and a single null is not. Otherwise ToString gives the zero-padded "S"
	/// text, which holds as many groups as Format says, so a short and a long code with the same A
	/// to D are unequal.
	/// </summary>
	public static bool operator ==(ObisCode a, ObisCode b)
	{
		if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
			return true;
		if (ReferenceEquals(a, null))
			return false;
		if (ReferenceEquals(b, null))
			return false;

		return a.ToString() == b.ToString();
	}

	public static bool operator !=(ObisCode a, ObisCode b)
	{
		return !(a == b);
	}

	/// <summary>
	/// Goes through CreateCode, so text that cannot be parsed yields "000-000:000.000.000*000"
	/// rather than an exception, and a short code gets E as 000 and F as 255.
	/// </summary>
	public static string ToFullCode(string code) => CreateCode(code).ToString("F");

	/// <summary>
	/// Rewinds the stream after writing so the whole buffer is read back, then decodes it as UTF-8.
	/// </summary>
	public static string ToJson(ObisCode item)
	{
		var serializer = new DataContractJsonSerializer(typeof(ObisCode));
		using var stream = new MemoryStream();
		serializer.WriteObject(stream, item);
		stream.Seek(0, SeekOrigin.Begin);
		var bytes = new byte[stream.Length];
		stream.Read(bytes, 0, (int)stream.Length);
		return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
	}

	public static string ToXml(ObisCode item)
	{
		var sb = new StringBuilder();
		using (var sr = new StringWriter(sb, CultureInfo.InvariantCulture))
		{
			var xo = new XmlSerializer(typeof(ObisCode));
			xo.Serialize(sr, item);
		}
		return sb.ToString();
	}

	public static short GetDefaultPeriodLength(ObisGroupA obisGroupA) =>
		obisGroupA == ObisGroupA.MbusMeter || obisGroupA == ObisGroupA.SlaveMbus1 ? (short)15 : (short)60;

	/// <summary>
	/// Keys by ci.Name, so "de-DE" and "de" are separate entries.
	/// </summary>
	public bool AddCulture(CultureInfo ci, string shortName, string name, string description)
		=> this.AddCulture(ci.Name, shortName, name, description);

	/// <summary>
	/// Throws when the culture already exists rather than replacing it. The new entry copies the
	/// current "S" code text, so changing the groups later does not update it.
	/// </summary>
	public bool AddCulture(string culture, string shortName, string name, string description)
	{
		if (this.cultures.ContainsKey(culture))
		{
			throw new InvalidOperationException($"There's already a culture info for culture '{culture}'");
		}

		var cultureInfo = new ObisCodeCulture
		{
			Code = Code,
			Culture = culture,
			ShortName = shortName,
			Name = name,
			Description = description
		};

		this.cultures.Add(culture, cultureInfo);

		return true;
	}

	/// <summary>
	/// Data-contract deserialization runs no field initializers, so the removal list is made here.
	/// </summary>
	[OnDeserializing]
	private void OnDeserializing(StreamingContext context) => this.deletedCultures = [];

	public void ClearDeletedCultures()
	{
		if (this.deletedCultures == null)
			return;

		this.deletedCultures.Clear();
	}

	/// <summary>
	/// Refuses system objects unless ignoreSystemObject is set; the delete runs against the
	/// database by the "S" code text, passing both flags.
	/// </summary>
	public bool Delete(bool deep, bool ignoreSystemObject)
	{
		if (!ignoreSystemObject)
			if (IsSystemObject)
				throw new Exception("The code is a system object and cannot be deleted!");

		return Database.DeleteCode(Code, deep, ignoreSystemObject);
	}

	/// <summary>
	/// Compares Format and all six groups; any other object, including null, is never equal.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is ObisCode b)
		{
			return (b.Format == Format) &&
			(b.GroupA == GroupA) &&
			(b.GroupB == GroupB) &&
			(b.GroupC == GroupC) &&
			(b.GroupD == GroupD) &&
			(b.GroupE == GroupE) &&
			(b.GroupF == GroupF);
		}

		return ReferenceEquals(this, obj);
	}

	public string GetDescription(CultureInfo ci, string notFoundText = "?")
	{
		var cultureInfo = GetCulture(ci);
		if (cultureInfo == null)
			return notFoundText;

		return cultureInfo.Description;
	}

	/// <summary>
	/// Stays consistent with Equals: equal codes share the six groups and Format, so they also
	/// share the "F" text and the XOR term.
	/// </summary>
	public override int GetHashCode()
	{
		return ToString("F").GetHashCode() ^ (int)Format;
	}

	public string GetName(CultureInfo ci, string notFoundText = "?")
	{
		var cultureInfo = GetCulture(ci);
		if (cultureInfo != null)
			return cultureInfo.Name;

		return notFoundText;
	}

	public string GetShortName(CultureInfo ci, string notFoundText = "?")
	{
		var cultureInfo = GetCulture(ci);
		if (cultureInfo != null)
			return cultureInfo.ShortName;

		return notFoundText;
	}

	/// <summary>
	/// Returns null when no transformation of that type exists, but Empty when one exists and its
	/// target code is not in the database.
	/// </summary>
	public ObisCode GetTargetCode(TransformationType transformationType)
	{
		var transformation = Transformation.Find(Code, transformationType);
		if (transformation != null)
			return FindCode(transformation.TargetCode);

		return null;
	}

	public Transformation GetTransformation(TransformationType transformationType)
	{
		return Transformation.Find(Code, transformationType);
	}

	public bool HasTransformation(TransformationType transformationType)
	{
		return Transformation.Find(Code, transformationType) != null;
	}

	/// <summary>
	/// Equals also compares Format, so an all-zero short code does not count as empty.
	/// </summary>
	public bool IsEmpty()
	{
		return (Equals(Empty));
	}

	public bool IsOfType(ObisCodeType type)
	{
		return (Type == type);
	}

	/// <summary>
	/// Merges newCode into this instance and saves only the parts that changed. First, every
	/// culture missing from newCode is removed and moved to the deleted list; RemoveCulture throws
	/// for a system culture. Cultures returns an array, so removing entries does not disturb the
	/// loop. Then new cultures are added and existing ones are merged through their own Overwrite.
	/// Returns true when either the cultures or the scalar fields were saved.
	/// </summary>
	public bool Overwrite(ObisCode newCode)
	{
		var saveCultures = false;
		var saveCode = false;

		foreach (var cultureKey in Cultures.Select(item => item.Culture).Except(newCode.Cultures.Select(item => item.Culture)))
		{
			saveCultures = true;
			RemoveCulture(cultureKey);
		}

		foreach (KeyValuePair<string, ObisCodeCulture> cultureKeyValuePair in newCode.cultures)
		{
			if (!cultures.ContainsKey(cultureKeyValuePair.Key))
			{
				cultures.Add(cultureKeyValuePair.Key, cultureKeyValuePair.Value);
				saveCultures = true;
			}
			else if (cultures[cultureKeyValuePair.Key].Overwrite(cultureKeyValuePair.Value))
			{
				saveCultures = true;
			}
		}

		if (saveCultures)
		{
			Database.SaveCodeCultures(this, true);
		}

		// PeriodLength is read through its getter on both sides, so a zero on either side may
		// already be replaced by its default before the comparison. Format and the groups are
		// neither compared nor copied.
		saveCode = (this.Type != newCode.Type || this.Function != newCode.Function ||
			this.Unit != newCode.Unit || this.CalculateData != newCode.CalculateData ||
			this.AllowReporting != newCode.AllowReporting || this.Rating != newCode.Rating ||
			this.Tariff != newCode.Tariff || this.PeriodLength != newCode.PeriodLength || this.Interval != newCode.Interval);

		if (saveCode)
		{
			this.Type = newCode.Type;
			this.Function = newCode.Function;
			this.Unit = newCode.Unit;
			this.CalculateData = newCode.CalculateData;
			this.AllowReporting = newCode.AllowReporting;
			this.Rating = newCode.Rating;
			this.Tariff = newCode.Tariff;
			this.PeriodLength = newCode.PeriodLength;
			this.Interval = newCode.Interval;

			Database.SaveCode(this, true);
		}

		return saveCultures || saveCode;
	}

	/// <summary>
	/// Clearing the cached GUID after the reload makes the next LastChangeLogInfoGuid read fetch
	/// the current value, so GetCulture stops reloading until the database changes again.
	/// </summary>
	public void Reload()
	{
		Database.ReloadCode(this);
		_LastChangeLogInfoGuid = Guid.Empty;
	}

	public bool RemoveCulture(CultureInfo ci)
	{
		return RemoveCulture(ci.Name);
	}

	/// <summary>
	/// Throws when the culture is unknown or is a system object. A removed culture is parked in
	/// deletedCultures, so removing the same culture a second time before ClearDeletedCultures
	/// makes Dictionary.Add throw.
	/// </summary>
	public bool RemoveCulture(string culture)
	{
		if (!this.cultures.ContainsKey(culture))
		{
			throw new InvalidOperationException($"There's no culture info for culture '{culture}'");
		}

		var cultureInfo = GetCulture(culture);
		if (cultureInfo.IsSystemObject)
		{
			throw new InvalidOperationException($"The culture '{culture}' is a system object and may not be deleted");
		}

		this.deletedCultures.Add(culture, cultureInfo);
		this.cultures.Remove(culture);

		return true;
	}

	/// <summary>
	/// The code row is written only when the code is not a system object or ignoreSystemObject is
	/// set, but the cultures are always passed to the database. The result is true when either
	/// write reports a change.
	/// </summary>
	public bool Save(bool ignoreSystemObject = false)
	{
		var changed = false;

		if (ignoreSystemObject || !IsSystemObject)
			changed |= Database.SaveCode(this, ignoreSystemObject);

		changed |= Database.SaveCodeCultures(this, ignoreSystemObject);

		return changed;
	}

	/// <summary> Converts the OBIS Code to a Byte Array with the Length of 6 in the order of A-B-C-D-E-F </summary>
	public byte[] ToByteArray() => [GroupA, GroupB, GroupC, GroupD, GroupE, GroupF];

	public override string ToString()
	{
		return ToString("S");
	}

	/// <summary>
	/// "F" always gives all six groups zero-padded, e.g. "001-000:001.008.000*255", and "f" gives
	/// them unpadded, "1-0:1.8.0*255". "S" pads only the groups that Format includes; any other
	/// string, null included, takes the default branch, which does the same without padding. "I"
	/// and "i" ask for "s", which falls to that default branch, and then append ShortName.
	/// </summary>
	public string ToString(string format)
	{
		switch (format)
		{
			default:
				switch (Format)
				{
					case ObisCodeFormat.Short:
						return $"{GroupA}-{GroupB}:{GroupC}.{GroupD}";
					case ObisCodeFormat.Medium:
						return $"{GroupA}-{GroupB}:{GroupC}.{GroupD}.{GroupE}";
					case ObisCodeFormat.Long:
						return $"{GroupA}-{GroupB}:{GroupC}.{GroupD}.{GroupE}*{GroupF}";
					default:
						return Properties.Resources.WrongObisCode;
				}
			case "F":
				return $"{GroupA:000}-{GroupB:000}:{GroupC:000}.{GroupD:000}.{GroupE:000}*{GroupF:000}";
			case "S":
				switch (Format)
				{
					case ObisCodeFormat.Short:
						return $"{GroupA:000}-{GroupB:000}:{GroupC:000}.{GroupD:000}";
					case ObisCodeFormat.Medium:
						return $"{GroupA:000}-{GroupB:000}:{GroupC:000}.{GroupD:000}.{GroupE:000}";
					case ObisCodeFormat.Long:
						return $"{GroupA:000}-{GroupB:000}:{GroupC:000}.{GroupD:000}.{GroupE:000}*{GroupF:000}";
					default:
						return Properties.Resources.WrongObisCode;
				}
			case "f":
				return $"{GroupA}-{GroupB}:{GroupC}.{GroupD}.{GroupE}*{GroupF}";
			case "I":
			case "i":
				return $"{ToString("s")} {ShortName}";
		}
	}

	/// <summary>
	/// Maps the type to an archive duration text: two years for load profiles and energy counters,
	/// one year for energy feed and the two manufacturer types, three years for cumulated day
	/// maximums, and six months for every other type.
	/// </summary>
	public string GetDefaultArchiveDuration()
	{
		var duration = "6m";

		switch (this.Type)
		{
			case ObisCodeType.LoadProfile:
				duration = "2y";
				break;

			case ObisCodeType.EnergyFeed:
			case ObisCodeType.ManufacturerSpecific1:
			case ObisCodeType.ManufacturerSpecific2:
				duration = "1y";
				break;

			case ObisCodeType.EnergyCounter:
				duration = "2y";
				break;

			case ObisCodeType.CumulatedDayMax:
				duration = "3y";
				break;

			case ObisCodeType.InstantValue:
				duration = "6m";
				break;

			case ObisCodeType.CumulatedPeriodMax:
				duration = "6m";
				break;

			default:
				duration = "6m";
				break;
		}

		return duration;
	}

	/// <summary>
	/// Turns text into a format and six groups, and throws when the text matches none of the
	/// patterns.
	/// </summary>
	internal static void ParseCode(string code, out ObisCodeFormat format, out byte groupA, out byte groupB, out byte groupC,
		out byte groupD, out byte groupE, out byte groupF)
	{
		// The obsolete map is built once from the database; when several rows share an old code,
		// the first one wins.
		if (obsoleteObisCodes == null)
		{
			obsoleteObisCodes = [];
			var obsoleteCodes = Database.GetObsoleteCodes();
			foreach (var obsoleteCode in obsoleteCodes)
			{
				if (!obsoleteObisCodes.ContainsKey(obsoleteCode.OldCode))
					obsoleteObisCodes.Add(obsoleteCode.OldCode, obsoleteCode);
			}
		}

		// Replacement uses the exact string as the key, so differently padded spellings of the
		// same code are separate keys; the new code is then parsed in place of the old one.
		if (obsoleteObisCodes.ContainsKey(code))
		{
			code = obsoleteObisCodes[code].NewCode;
		}

		// Defaults for groups the format leaves out: a short code gets E as 0 and F as 255, and a
		// medium code gets F as 255.
		groupA = 0;
		groupB = 0;
		groupC = 0;
		groupD = 0;
		groupE = 0;
		groupF = 0xFF;

		format = GetObisCodeFormat(code);

		Regex regex;
		switch (format)
		{
			case ObisCodeFormat.Short:
				regex = new Regex(RegexPatternShort);
				break;
			case ObisCodeFormat.Medium:
				regex = new Regex(RegexPatternMedium);
				break;
			case ObisCodeFormat.Long:
				regex = new Regex(RegexPatternFull);
				break;
			default:
				throw new Exception(Properties.Resources.WrongObisCode);
		}
		var m = regex.Match(code);

		if (m.Success)
		{
			groupA = Convert.ToByte(m.Groups["A"].Value);
			groupB = Convert.ToByte(m.Groups["B"].Value);

			groupC = Convert.ToByte(m.Groups["C"].Value);
			groupD = Convert.ToByte(m.Groups["D"].Value);

			if ((format == ObisCodeFormat.Medium) || (format == ObisCodeFormat.Long))
			{
				groupE = Convert.ToByte(m.Groups["E"].Value);
			}

			if (format == ObisCodeFormat.Long)
			{
				groupF = Convert.ToByte(m.Groups["F"].Value);
			}
		}
		else
			throw new Exception(Properties.Resources.WrongObisCode);
	}

	/// <summary>
	/// Replaces all culture entries and stamps each one with this code's "S" text; duplicate
	/// culture names throw from Dictionary.Add.
	/// </summary>
	internal void SetCultures(IEnumerable<ObisCodeCulture> codeCultures)
	{
		this.cultures.Clear();
		foreach (var cultureInfo in codeCultures)
		{
			cultureInfo.Code = Code;
			this.cultures.Add(cultureInfo.Culture, cultureInfo);
		}
	}

	/// <summary>
	/// An unknown culture name makes the CultureInfo constructor throw.
	/// </summary>
	private ObisCodeCulture GetCulture(string culture)
		=> GetCulture(new CultureInfo(culture));

	/// <summary>
	/// Reloads when the database change log has moved on, then tries the exact name, then the
	/// parent name ("de-AT" falls back to "de"), and finally "en". Null means none of these exist.
	/// </summary>
	private ObisCodeCulture GetCulture(CultureInfo ci)
	{
		if (ci == null)
			throw new ArgumentNullException(nameof(ci));

		if (LastChangeLogInfoGuid != Database.LastChangeLogInfoGuid)
			Reload();

		if (this.cultures.ContainsKey(ci.Name))
			return this.cultures[ci.Name];

		if (ci.Parent != null)
			if (this.cultures.ContainsKey(ci.Parent.Name))
				return this.cultures[ci.Parent.Name];

		if (!this.cultures.ContainsKey("en"))
			return null;

		return this.cultures["en"];
	}

	/// <summary>
	/// Writing a new change-log GUID after the update makes every instance see a mismatch on its
	/// next culture lookup and reload.
	/// </summary>
	public static void ChangePeriodLengths(ObisGroupA obisGroupA, short periodLength)
	{
		Database.ChangePeriodLengthByGroupAAndType(obisGroupA, periodLength);
		Database.InsertChangeLogGuid(Guid.NewGuid(), "System");
	}

	public static ChangeLogInfo GetChangeLogInfo()
	{
		return Database.GetChangeLogInfo();
	}

	#endregion Methods
}
