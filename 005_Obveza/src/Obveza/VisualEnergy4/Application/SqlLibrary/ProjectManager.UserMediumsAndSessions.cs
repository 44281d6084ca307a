using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Application.SqlLibrary.Properties;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Mobile;
using Obveza.VisualEnergy4.Definitions.Obis;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    /// <summary>
    /// Stellt Methoden für die Verwaltung von UserMedium- und ReadSector-Objekten zur Verfügung.
    /// </summary>
	public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL,
		IExportSettingsDAL
	{
        #region methods

		/// <summary>
		/// Liefert die Daten einer Berechnungsvorschrift.
		/// </summary>
		/// <param name="formula">
		/// Berechnungsvorschrift
		/// </param>
		/// <returns>
		/// Zusatzdaten zur Berechnungsvorschrift
		/// </returns>
		/// <remarks>
		/// 1. Die Syntax der als Eingabeparameter zu übergebenden Berechnungsvorschrift darf
		/// nicht gegen die VisualEnergy-Syntax verstossen. Ein Verstoss führt zu Fehlern im
		/// Aufruf der Prozedur.<BR/>
		/// 2. Blanks in der Berechnungsvorschrift werden ignoriert.<BR/>
		/// 3. Mess- und Rechenpunkte im Format {guid} werden im Original belassen. Datenquellen
		/// mit ObisCode im Format {guid;n-n:n.n.n*nnn} werden durch einen Parameter ersetzt.<BR/>
		/// 4. Für den Aufruf muss das Projekt, dem die Berechnungsvorschrift zugeordnet ist,
		/// über den Projekt-Manager geöffnet worden sein.
		/// </remarks>
		public FormulaDetails GetFormulaDetails(
			string formula)
		{
			// Initialisieren
			FormulaDetails fd =
				new FormulaDetails();
			// Plausibilitätscheck
			if (string.IsNullOrEmpty(formula))
			{return fd;}
			// Berechnungsvorschriften zulässiger Syntax haben als
			// Syntaxteil eine oder mehrere runde Klammern, die einem binären
			// Operator links oder rechts vorangestellt sind. Sie repräsentieren
			// den Ausdruck für die Fremd- bzw. EigenNutzung. Sind mehrere
			// runde Teilausdrücke vorhanden, so erfolgt eine OR-Verknüpfung.
			// Punkt- und Strichrechnung ist nicht erlaubt, z.B. muss
			// (a) + (b) statt a+b als Berechnungsvorschrift übergeben werden.
			string e =
				formula;
			// h becomes the HTML-readable form and e the executable form; both start from the same
			// text and are rewritten in step, so the token order stays the same in both.
			string h =
				formula;
			// Das Durchsuchen des im Eingabeparameter übergebenen Texts
			// nach {guid;n-n:n.n.n*nnn} führt zum Erkennen der durch
			// Parameter zu ersetzenden Token.
			Regex r1 =
				new Regex(@"\{[0-9a-zA-Z\-]{36}\;[0-9]{1,3}\-[0-9]{1,3}\:[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\*[0-9]{1,3}\}");
			// Each pass handles only the first remaining token: both h and e are rewritten with
			// count 1, so the loop ends once h holds no more matches. The replacement text in h
			// must never itself match the pattern, or the loop would not terminate.
			while (r1.IsMatch(h))
			{
				// Jedem gefundenen Token wird eine Substitutionsvariable zugeordnet.
				Match m =
					r1.Match(h);
				// The braces are stripped and the rest split at the semicolon, so elements[0] is
				// the 36-character identifier and elements[1] the OBIS part such as 1-1:1.8.0*255.
				string[] elements =
					m.Value.Substring(1, m.Value.Length - 2).Split(";".ToCharArray(),
					                                               StringSplitOptions.RemoveEmptyEntries);
				// A malformed identifier makes new Guid throw here, and the exception leaves the
				// method without a result.
				MeteringPointBase mpb =
					GetMeteringPointBase(new Guid(elements[0]), true);
				ObisCode oc =
					getObisCode(elements[1]);
				// Repeated occurrences of the same token share one term, so the C# form uses the
				// same parameter name for every occurrence of a data source.
				FormulaTerm term =
					fd.Terms.FirstOrDefault(x => x.Key == m.Value);
				if (term == null)
				{
					// Parameter names count up from the number of terms already collected, so the
					// first distinct token becomes p0, the second p1, and so on.
					term = new FormulaTerm { Key = m.Value, MeteringPointBase = mpb, ObisCode = oc, ParameterName = string.Format("p{0}", fd.Terms.Count) };
					fd.Terms.Add(term);
				}
				// Obis-Code ersetzen
				if (oc.IsEmpty())
				{
					// Without an OBIS unit only the name is shown; an unknown metering point
					// appears as (????). The doubled braces render literal braces around the name.
					h =
						r1.Replace(h, string.Format("<span class=\"meteringPointSection\"> {{{0}}} </span>", mpb == null ? "(????)" : mpb.Name), 1);
				}
				else
				{
					// With a unit the readable form is the name followed by the unit in square
					// brackets, for example {Main [kWh]} wrapped in the span.
					h =
						r1.Replace(h, string.Format("<span class=\"meteringPointSection\"> {{{0} [{1}]}} </span>", mpb == null ? "(????)" : mpb.Name, oc.Unit), 1);
				}
				// Obis-Code durch Parameter ersetzen
				e =
					r1.Replace(e, term.ParameterName, 1);
			}
			// The readable form keeps metering points in the plain {guid} format untouched,
			// because only tokens with an OBIS part match the pattern.
			fd.HumanReadableFormula =
				h;
			fd.CSharpFormula =
				e;
			// Ergebnis zurückliefern
			return fd;
		}

		/// <summary>
		/// Builds a formula from a list such as +guid1;-guid2. Each cost center becomes a signed
		/// bracket that sums its metering points weighted by their percentage share.
		/// </summary>
		public string CreateCostCentersFormula(string costCenters, string targetObisCode)
		{
			string result = "";
			foreach (string element in costCenters.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
			{
				// Each element must start with its sign character; an empty element is already
				// dropped by the split, while a malformed identifier throws in the Guid
				// constructor.
				string sign = element.Substring(0, 1);//"+" oder "-"
				string guid = element.Substring(1);
				CostCenter cc = GetCostCenter(new Guid(guid));
				CostCenterUsage[] usages = GetCostCenterUsage(cc.Guid);
				// A cost center without usages adds nothing to the formula, including its sign, so
				// the result can be an empty string.
				if (usages.Length > 0)
				{
					result += sign + "(";
					int i = 0;
					foreach (CostCenterUsage usage in usages)
					{
						if (i > 0)
						{
							result += " + ";
						}
						// Quantity is a percentage, so 25 becomes the factor 0.25.
						// InvariantCulture keeps the decimal point regardless of the server
						// culture, which GetFormulaDetails and the C# form rely on.
						result += string.Format(CultureInfo.InvariantCulture,"{{{0};{1}}} * {2}", usage.MeteringPointId, targetObisCode, usage.Quantity / 100M);
						i++;
					}
					result += ")";
				}
			}
			return result;
		}

		/// <summary>
		/// Same structure as CreateCostCentersFormula, but built from energy benefits and their
		/// usages.
		/// </summary>
		public string CreateEnergyBenefitsFormula(string energyBenefits, string targetObisCode)
		{
			string result = "";
			foreach (string element in energyBenefits.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
			{
				string sign = element.Substring(0, 1);//"+" oder "-"
				string guid = element.Substring(1);
				EnergyBenefit cc = GetEnergyBenefit(new Guid(guid));
				EnergyBenefitUsage[] usages = GetEnergyBenefitUsage(cc.Guid);
				if (usages.Length > 0)
				{
					result += sign + "(";
					int i = 0;
					foreach (EnergyBenefitUsage usage in usages)
					{
						if (i > 0)
						{
							result += " + ";
						}
						// 50 percent becomes * 0.5, printed with a decimal point through
						// InvariantCulture.
						result += string.Format(CultureInfo.InvariantCulture, "{{{0};{1}}} * {2}", usage.MeteringPointId, targetObisCode, usage.Quantity / 100M);
						i++;
					}
					result += ")";
				}
			}
			return result;
		}

		/// <summary>
		/// Lists the user media of a project. Without a logged-in context a SecurityException is
		/// thrown and logged like every other error before it is rethrown.
		/// </summary>
		public UserMedium[] GetUserMediums(Guid projectGuid)
		{
			try
			{
				// Auflisten nur im eingeloggten Zustand möglich
				if (AppContext != null)
				{
					// Prozedurergebnis ablesen
					List<UserMedium> result =
						new List<UserMedium>();
					// Initialisieren
					initDatabase();
					using (DbCommand cmd =
						db.GetStoredProcCommand("project_UserMediums_GetByProjectID"))
					{
						db.AddInParameter(cmd, "ProjectID", DbType.Guid, projectGuid);

						// Zeilen in Ergebnisliste translatieren
						using (IDataReader dataReader =
							ExecuteReader(db, cmd))
						{
							while (dataReader.Read())
							{
								UserMedium userMedium =
									getUserMedium(dataReader);
								if (userMedium != null)
								{
									result.Add(userMedium);
								}
							}
						}
						// Ergebnis zurückliefern
						return result.ToArray();
					}
				}
				else
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry(
					99,
					exc.ToString(),
					LogCategories.Exception,
					System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		public UserMedium GetUserMedium(Guid guid)
			{
			return getUserMedium(guid);
			}

		/// <summary>
		/// Returns null when no distribution plan exists for the location and user medium; only the
		/// first row is read.
		/// </summary>
		public ObjectInfo GetDistributionPlanInfoByUserMediumID(Guid locationGuid, Guid userMediumGuid)
        {
            try
            {
                // Auflisten nur im eingeloggten Zustand möglich
                if (AppContext == null)
                {
                    throw new SecurityException(
                        Resources.NoUserAuthenticated);
                }
                // Initialisieren
                initDatabase();
                using (DbCommand cmd =
                    db.GetStoredProcCommand("project_DistributionPlans_GetByUserMediumID"))
                {
                    db.AddInParameter(cmd, "LocationID", DbType.Guid, locationGuid);
                    db.AddInParameter(cmd, "UserMediumID", DbType.Guid, userMediumGuid);
                    ObjectInfo oi =
                        null;
                    // Ergebniszeilen einlesen
                    using (IDataReader dataReader =
                        ExecuteReader(db, cmd))
                    {
                        if (dataReader.Read())
                        {
                            // Ergebniszeilen in Ergebnismenge einlesen
                            oi =
                                readObjectInfo(ObjectType.DistributionPlan, dataReader);
                        }
                    }
                    return oi;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

		/// <summary>
		/// Liefert die Konfiguration eines Anwenders im Erfassungsgerät zurück.
		/// </summary>
		/// <param name="guid">Identifikation des Anwenders</param>
		/// <returns>Konfigurationsdaten des Anwenders</returns>
		/// <remarks>
		/// Methode ist für <tt>WebServices</tt> reserviert.
		/// </remarks>
		private UserMedium getUserMedium(Guid guid)
		{
			try
			{
				// Auflistung nur im eingeloggten Zustand möglich
				if (AppContext == null)
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
				// Initialisieren
				initDatabase();
				using (DbCommand cmd =
					db.GetStoredProcCommand("project_UserMediums_Get"))
				{
					db.AddInParameter(cmd, "ID", DbType.Guid, guid);
					UserMedium userMedium =
						null;
					// Ergebniszeilen einlesen
					using (IDataReader dataReader =
						ExecuteReader(db, cmd))
					{
						if (dataReader.Read())
						{
							userMedium =
								getUserMedium(dataReader);
						}
					}
					return userMedium;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Liefert eine Instanz eines UserMedium-Objekts zurück.
		/// </summary>
		/// <param name="dataReader">Instanz eines DatareaderObjekts</param>
		/// <returns>
		/// Instanz eines UserMedium-Objekts
		/// </returns>
		/// <remarks>
		/// Erwartete Ergebniszeilen:<BR/>
		/// <UL>
		/// <LI>
		/// ID - Guid
		/// </LI>
		/// <LI>
		/// ProjectID - Guid
		/// </LI>
		/// <LI>
		/// Name - nvarchar(100)
		/// </LI>
		/// <LI>
		/// ObisGroupA - tinyint
		/// </LI>
		/// </UL>
		/// </remarks>
		private UserMedium getUserMedium(
			IDataReader dataReader)
		{
			try
			{
				// The column casts require non-null ID, ProjectID and ObisGroupA values; a DBNull
				// would throw an InvalidCastException here. ObisGroupA must come from a tinyint
				// column, because the unboxing expects a byte.
				UserMedium result =
					new UserMedium
						{
							Guid = (Guid)dataReader["ID"],
							ProjectGuid = (Guid)dataReader["ProjectID"],
							Name = dataReader["Name"].ToString(),
							ObisGroupA = (Obveza.Utility.Obis.ObisGroupA)((byte)dataReader["ObisGroupA"])
						};
				return result;
			}
			catch (Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// Übernimmt die Konfiguration für einen Anwender im Datenspeicher.
		/// </summary>
		/// <param name="userMedium">Konfiguration des Anwenders</param>
		/// <returns>
		/// <B>true:</B> Konfiguration übernommen
		/// </returns>
		/// <remarks>
		/// Methode ist für <tt>WebServices</tt> reserviert.
		/// </remarks>
		public bool UpdateUserMedium(
			UserMedium userMedium)
		{
			try
			{
				// Auflistung nur im eingeloggten Zustand möglich
				if (AppContext != null)
				{
					// Initialisieren
					initDatabase();
					using (DbCommand cmd =
						db.GetStoredProcCommand("project_UserMediums_Update"))
					{
						db.AddInParameter(cmd, "ID", DbType.Guid, userMedium.Guid);
						db.AddInParameter(cmd, "ProjectID", DbType.Guid, userMedium.ProjectGuid);
						db.AddInParameter(cmd, "Name", DbType.String, userMedium.Name);
						// The enum is stored as a byte, matching the read-back cast in
						// getUserMedium.
						db.AddInParameter(cmd, "ObisGroupA", DbType.Byte, (byte)userMedium.ObisGroupA);
						// Ausführen
						ExecuteNonQuery(db, cmd);
					}
					return true;
				}
				else
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
			}
			catch(Exception exc)
			{
				Log.LogEntry(
					99,
					exc.ToString(),
					LogCategories.Exception,
					System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		/// <summary>
		/// Löscht die Konfiguration eines Anwenders im Datenspeicher.
		/// </summary>
		/// <param name="guid">ID der Konfiguration</param>
		/// <returns>
		/// <B>true:</B> Konfiguration gelöscht
		/// </returns>
		/// <remarks>
		/// Methode ist für <tt>WebServices</tt> reserviert.
		/// </remarks>
		public bool DeleteUserMedium(
			Guid guid)
		{
			try
			{
				// Auflistung nur im eingeloggten Zustand möglich
				if (AppContext != null)
				{
					// Initialisieren
					initDatabase();
					using (DbCommand cmd =
						db.GetStoredProcCommand("project_UserMediums_Delete"))
					{
						db.AddInParameter(cmd, "ID", DbType.Guid, guid);
						// Ausführen
						ExecuteNonQuery(db, cmd);

						return true;
					}
				}
				else
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry(
					99,
					exc.ToString(),
					LogCategories.Exception,
					System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		/// <summary>
		/// The metering point is loaded first so that the procedure knows whether it is a system
		/// metering point and which data source type it has. If none exists for the guid, mpb is
		/// null and the following call throws.
		/// </summary>
		public UserMedium GetUserMediumOfMeteringPoint(Guid guid)
        {
            try
            {
                // Auflisten nur im eingeloggten Zustand möglich
                if (AppContext == null)
                {
                    throw new SecurityException(
                        Resources.NoUserAuthenticated);
                }
                // Initialisieren
                initDatabase();
                using (DbCommand cmd =
                    db.GetStoredProcCommand("project_MeteringPoints_GetUserMedium"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    MeteringPointBase mpb =
                        GetMeteringPointBase(guid, true);
                    db.AddInParameter(cmd, "SystemMeteringPoint", DbType.Boolean, mpb.IsSytemMeteringPoint());
                    // The data source type goes in as its enum name text, so renaming enum members
                    // changes what the procedure receives.
                    db.AddInParameter(cmd, "DataSourceType", DbType.String, mpb.DataSourceType.ToString());
                    UserMedium userMedium =
                        null;
                    // Ergebniszeilen einlesen
                    using (IDataReader dataReader =
                        ExecuteReader(db, cmd))
                    {
                        if (dataReader.Read())
                        {
                            userMedium =
                                getUserMedium(dataReader);
                        }
                    }
                    return userMedium;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public UserMedium GetUserMediumOfDistributionPlan(Guid guid)
        {
            try
            {
                // Auflisten nur im eingeloggten Zustand möglich
                if (AppContext == null)
                {
                    throw new SecurityException(
                        Resources.NoUserAuthenticated);
                }
                // Initialisieren
                initDatabase();
                using (DbCommand cmd =
                    db.GetStoredProcCommand("project_DistributionPlans_GetUserMedium"))
                {
                    db.AddInParameter(cmd, "ID", DbType.Guid, guid);
                    UserMedium userMedium =
                        null;
                    // Ergebniszeilen einlesen
                    using (IDataReader dataReader =
                        ExecuteReader(db, cmd))
                    {
                        if (dataReader.Read())
                        {
                            userMedium =
                                getUserMedium(dataReader);
                        }
                    }
                    return userMedium;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

		/// <summary>
		/// Returns an empty array when the plan has no read sectors.
		/// </summary>
		public ReadSector[] GetReadSectors(Guid distributionPlanGuid)
		{
			try
			{
				// Auflisten nur im eingeloggten Zustand möglich
				if (AppContext != null)
				{
					// Prozedurergebnis ablesen
					List<ReadSector> result =
						new List<ReadSector>();
					// Initialisieren
					initDatabase();
					using (DbCommand cmd =
						db.GetStoredProcCommand("project_ReadSectors_GetByDistributionPlanID"))
					{
						db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, distributionPlanGuid);

						// Zeilen in Ergebnisliste translatieren
						using (IDataReader dataReader =
							ExecuteReader(db, cmd))
						{
							while (dataReader.Read())
							{
								ReadSector userMedium =
									getReadSector(dataReader);
								if (userMedium != null)
								{
									result.Add(userMedium);
								}
							}
						}
						// Ergebnis zurückliefern
						return result.ToArray();
					}
				}
				else
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry(
					99,
					exc.ToString(),
					LogCategories.Exception,
					System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		public ReadSector GetReadSector(Guid guid)
			{
			return getReadSector(guid);
			}

		/// <summary>
		/// Liefert die Konfiguration eines Anwenders im Erfassungsgerät zurück.
		/// </summary>
		/// <param name="guid">Identifikation des Anwenders</param>
		/// <returns>Konfigurationsdaten des Anwenders</returns>
		/// <remarks>
		/// Methode ist für <tt>WebServices</tt> reserviert.
		/// </remarks>
		private ReadSector getReadSector(Guid guid)
		{
			try
			{
				// Auflistung nur im eingeloggten Zustand möglich
				if (AppContext == null)
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
				// Initialisieren
				initDatabase();
				using (DbCommand cmd =
					db.GetStoredProcCommand("project_ReadSectors_Get"))
				{
					db.AddInParameter(cmd, "ID", DbType.Guid, guid);
					ReadSector userMedium =
						null;
					// Ergebniszeilen einlesen
					using (IDataReader dataReader =
						ExecuteReader(db, cmd))
					{
						if (dataReader.Read())
						{
							userMedium =
								getReadSector(dataReader);
						}
					}
					return userMedium;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Liefert eine Instanz eines ReadSector-Objekts
		/// zurück.
		/// </summary>
		/// <param name="dataReader">Instanz eines DatareaderObjekts</param>
		/// <returns>
		/// Instanz eines ReadSector-Objekts
		/// </returns>
		/// <remarks>
		/// Erwartete Ergebniszeilen:<BR/>
		/// <UL>
		/// <LI>
		/// ID - Guid
		/// </LI>
		/// <LI>
		/// DistributionPlanID - Guid
		/// </LI>
		/// <LI>
		/// Name - nvarchar(100)
		/// </LI>
		/// <LI>
		/// UserName - nvarchar(100)
		/// </LI>
		/// </UL>
		/// </remarks>
		private ReadSector getReadSector(
			IDataReader dataReader)
		{
			try
			{
				// Name and UserName are converted with ToString, so a DBNull becomes an empty
				// string instead of throwing.
				ReadSector result =
					new ReadSector
						{
							Guid = (Guid)dataReader["ID"],
							DistributionPlanGuid = (Guid)dataReader["DistributionPlanID"],
							Name = dataReader["Name"].ToString(),
							UserName = dataReader["UserName"].ToString()
						};
				return result;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Übernimmt die Konfiguration für einen Anwender im Datenspeicher.
		/// </summary>
		/// <param name="readSector">Konfiguration des Anwenders</param>
		/// <returns>
		/// <B>true:</B> Konfiguration übernommen
		/// </returns>
		/// <remarks>
		/// Methode ist für <tt>WebServices</tt> reserviert.
		/// </remarks>
		public bool UpdateReadSector(
			ReadSector readSector)
		{
			try
			{
				// Auflistung nur im eingeloggten Zustand möglich
				if (AppContext != null)
				{
					// Initialisieren
					initDatabase();
					using (DbCommand cmd =
						db.GetStoredProcCommand("project_ReadSectors_Update"))
					{
						db.AddInParameter(cmd, "ID", DbType.Guid, readSector.Guid);
						db.AddInParameter(cmd, "DistributionPlanID", DbType.Guid, readSector.DistributionPlanGuid);
						db.AddInParameter(cmd, "Name", DbType.String, readSector.Name);
						db.AddInParameter(cmd, "UserName", DbType.String, readSector.UserName);
						// Ausführen
						ExecuteNonQuery(db, cmd);
					}
					return true;
				}
				else
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
			}
			catch(Exception exc)
			{
				Log.LogEntry(
					99,
					exc.ToString(),
					LogCategories.Exception,
					System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		/// <summary>
		/// Löscht die Konfiguration eines Anwenders im Datenspeicher.
		/// </summary>
		/// <param name="guid">ID der Konfiguration</param>
		/// <returns>
		/// <B>true:</B> Konfiguration gelöscht
		/// </returns>
		/// <remarks>
		/// Methode ist für <tt>WebServices</tt> reserviert.
		/// </remarks>
		public bool DeleteReadSector(
			Guid guid)
		{
			try
			{
				// Auflistung nur im eingeloggten Zustand möglich
				if (AppContext != null)
				{
					// Initialisieren
					initDatabase();
					using (DbCommand cmd =
						db.GetStoredProcCommand("project_ReadSectors_Delete"))
					{
						db.AddInParameter(cmd, "ID", DbType.Guid, guid);
						// Ausführen
						ExecuteNonQuery(db, cmd);

						return true;
					}
				}
				else
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
			}
			catch (Exception exc)
			{
				Log.LogEntry(
					99,
					exc.ToString(),
					LogCategories.Exception,
					System.Diagnostics.TraceEventType.Error);
				throw;
			}
		}

		public DateTime GetCostCenterExportChangeDate(string key)
		{
			try
			{
				return GetXmlDataChangeDate(key);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public string GetCostCenterExport(string key)
		{
			try
			{
				return GetXmlData(key);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public bool UpdateCostCenterExport(string key, string text)
		{
			try
			{
				// The key also serves as the comment of the stored entry.
				return UpdateXmlData(key, key, text);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public bool DeleteCostCenterExport(string key)
		{
			try
			{
				return DeleteXmlData(key);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// The identification is the country code, the network operator number and the zip,
		/// followed by a 20-digit zero-padded counter. For example, DE, 123456, 12345 and counter 7
		/// give DE12345612345 followed by 00000000000000000007, 33 characters in total. A null
		/// argument throws a NullReferenceException before the try block is reached.
		/// </summary>
		public string GetFreeMeteringPointIdentification(string countryCode, string networkOperatorNumber, string zip, int startIndex)
		{
			if (countryCode.Length != 2)
			{
				throw new ArgumentOutOfRangeException("countryCode", "Der Ländercode muss exakt 2 Zeichen lang sein!");
			}
			if (networkOperatorNumber.Length != 6)
			{
				throw new ArgumentOutOfRangeException("networkOperatorNumber", "Die Netzbetreibernummer muss exakt 6 Zeichen lang sein!");
			}
			if (zip.Length != 5)
			{
				throw new ArgumentOutOfRangeException("zip", "Die Postleitzahl muss exakt 5 Zeichen lang sein!");
			}
			int i = startIndex;
			try
			{
				// Each candidate is a separate lookup, so a long run of taken numbers costs one
				// query per number. Counters from int.MaxValue onward are never tried and give an
				// empty string.
				while (i < int.MaxValue)
				{
					string identification = string.Format("{0}{1}{2}{3:00000000000000000000}", countryCode,
					networkOperatorNumber, zip, i);
					if (GetMeteringPoint(identification) == null)
					{
						return identification;
					}
					i++;
				}
				return string.Empty;
			}
			catch (Exception)
			{
				// Any error from the lookup is swallowed and reported only as an empty string, the
				// same result as finding no free number.
				return string.Empty;
			}
		}

		public MeteringPointDetail[] FindMeteringPoints(Guid projectGuid, string namePattern, bool getSystemMeteringPoints)
		{
			List<MeteringPointDetail> result = new List<MeteringPointDetail>();
			foreach (MeteringPoint mp in findMeteringPoints(projectGuid, namePattern))
			{
				result.Add(getMeteringPointDetail(mp));
			}
			// System metering points are appended after the ordinary ones: first those of
			// distribution plans, then those of distributing plants.
			if (getSystemMeteringPoints == true)
			{
				foreach (SystemMeteringPoint mp in findSystemMeteringPointsOfDataSourceType(DataSourceType.DistributionPlanMeteringPoints, projectGuid, namePattern))
				{
					result.Add(getMeteringPointDetail(mp));
				}
				foreach (SystemMeteringPoint mp in findSystemMeteringPointsOfDataSourceType(DataSourceType.DistributingPlantMeteringPoints, projectGuid, namePattern))
				{
					result.Add(getMeteringPointDetail(mp));
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Liefert die Messpunkte (ausgenommen die Systemmesspunkte) des Projekts,
		/// deren Name dem Suchmuster entspricht.
		/// </summary>
		/// <param name="projectGuid">ID des Projekts</param>
		/// <param name="namePattern">Suchmuster für den Namen</param>
		/// <returns>Liste von Messpunktobjekten</returns>
		private MeteringPoint[] findMeteringPoints(Guid projectGuid, string namePattern)
		{
			try
			{
				// Auflistung nur im eingeloggten Zustand möglich
				if (AppContext == null)
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
				// Initialisieren
				initDatabase();
				using (DbCommand cmd =
					db.GetStoredProcCommand("project_MeteringPoints_FindByName"))
				{
					db.AddInParameter(cmd, "ProjectID", DbType.Guid, projectGuid);
					db.AddInParameter(cmd, "NamePattern", DbType.String, namePattern);
					List<MeteringPoint> result =
						new List<MeteringPoint>();
					// Ergebniszeilen einlesen
					using (IDataReader dataReader =
						ExecuteReader(db, cmd))
					{
						while (dataReader.Read())
						{
							MeteringPoint mp =
								getMeteringPoint(dataReader, false);
							result.Add(mp);
						}
					}
					return result.ToArray();
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Liefert die Systemmesspunkte des jeweiligen DataSourceTypes, die
		/// bestimmte Selektionskriterien erfüllen.
		/// </summary>
		/// <param name="dataSourceType">DataSourceType.DistributionPlanMeteringPoints, DataSourceType.DistributingPlantMeteringPoints</param>
		/// <param name="projectGuid">ID des Projekts</param>
		/// <param name="namePattern">Suchmuster für den Namen</param>
		/// <returns>Liste von Messpunktobjekten</returns>
		private SystemMeteringPoint[] findSystemMeteringPointsOfDataSourceType(DataSourceType dataSourceType, Guid projectGuid, string namePattern)
		{
			try
			{
				// Auflistung nur im eingeloggten Zustand möglich
				if (AppContext == null)
				{
					throw new SecurityException(
						Resources.NoUserAuthenticated);
				}
				// Initialisieren
				initDatabase();
				string queryName;
				// Only the two system data source types have a search procedure; any other value
				// throws before the database is queried.
				switch (dataSourceType)
				{
					case DataSourceType.DistributionPlanMeteringPoints:
						queryName = "system_MeteringPoints_Of_DistributionPlans_FindByName";
						break;
					case DataSourceType.DistributingPlantMeteringPoints:
						queryName = "system_MeteringPoints_Of_DistributingPlants_FindByName";
						break;
					default:
						throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.findSystemMeteringPointsOfDataSourceType(DataSourceType,Guid,String) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");
				}
				using (DbCommand cmd =
					db.GetStoredProcCommand(queryName))
				{
					db.AddInParameter(cmd, "ProjectID", DbType.Guid, projectGuid);
					db.AddInParameter(cmd, "NamePattern", DbType.String, namePattern);
					List<SystemMeteringPoint> result =
						new List<SystemMeteringPoint>();
					// Ergebniszeilen einlesen
					using (IDataReader dataReader =
						ExecuteReader(db, cmd))
					{
						while (dataReader.Read())
						{
							SystemMeteringPoint mp = null;
							// The row reader must match the procedure chosen above, because each
							// system type has its own columns.
							switch (dataSourceType)
							{
								case DataSourceType.DistributionPlanMeteringPoints:
									mp = getDistributionPlanMeteringPoint(dataReader);
									break;
								case DataSourceType.DistributingPlantMeteringPoints:
									mp = getDistributingPlantMeteringPoint(dataReader);
									break;
								default:
									throw new InvalidOperationException("Der Aufruf der Methode ProjectManager.findSystemMeteringPointsOfDataSourceType(Guid,DataSourceType) ist mit dem Parameter dataSourceType='" + dataSourceType.ToString() + "' ungültig!");
							}
							result.Add(mp);
						}
					}
					return result.ToArray();
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		public bool UpdateStructureProperties()
		{
			try
			{
				initDatabase();
				using (DbCommand cmd =
					db.GetStoredProcCommand("system_MeteringPoints_UpdateStructureProperties"))
				{
					ExecuteNonQuery(db, cmd);
				}
				return true;
			}
			catch (Exception)
			{
				throw;
			}
		}

		#region IEnergyMeterReadingDAL members

		/// <summary>
		/// Liest aus den Speicher die Aufzeichnungen über die Ergebnisse der Energiemessungen ein.
		/// </summary>
		/// <param name="userName">Name des Benutzers, der sie aufgezeichnet hat</param>
		/// <returns>Gespeicherte SitzungsDaten oder null, wenn keine vorhanden sind</returns>
		public SessionData ReadSessionData(string userName)
		{
            // The change date is checked before the text is loaded, so a user with no entry gets
            // null without a data read.
            if (SessionDataExists(userName) == false)
            {
                return null;
            }
			string jsonText = GetXmlData(XmlDataKey.GetMeterReadingKey(userName));
            if (string.IsNullOrEmpty(jsonText))
            {
                // SitzungsDaten des Benutzers nicht oder nicht mehr gespeichert
                return null;
            }
			SessionData sessionData;
			// Encoding.Default is the machine's ANSI code page; characters outside it are lost
			// before deserialization. The serializer itself detects UTF-8 or UTF-16. A cast
			// failure produces null through the as operator.
			using (MemoryStream ms = new MemoryStream(Encoding.Default.GetBytes(jsonText)))
			{
				// JSON-Text in SitzungsDaten deserialisieren
				DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(SessionData));
				sessionData = ser.ReadObject(ms) as SessionData;
			}
            return sessionData;
		}

		/// <summary>
		/// Liest aus den Speicher den Hash-Wert der Aufzeichnungen über die Ergebnisse der Energiemessungen ein.
		/// </summary>
		/// <param name="userName">Name des Benutzers, der sie aufgezeichnet hat</param>
		/// <returns>Hash-Wert gespeicherten Datums</returns>
		public int ReadSessionDataHashValue(string userName)
		{
			// A missing session, a missing hash or unparsable text all give 0, so a stored hash of
			// 0 cannot be told apart from no hash.
			int result = 0;
            if (SessionDataExists(userName) == false)
            {
                return result;
            }
			string jsonHash = GetXmlData(XmlDataKey.GetMeterReadingHashKey(userName));
            if (string.IsNullOrEmpty(jsonHash))
            {
                // Hash-Wert des Datums nicht oder nicht mehr gespeichert
                return result;
            }
			// Hat das übergebene Hash-Wert-Datum in einen Integer-Wert konvertiert werden können?
			int.TryParse(jsonHash, out result);
			return result;
		}

		/// <summary>
		/// Prüft das Vorhandensein gespeicherter Ergebnisse einer Energiemessung.
		/// </summary>
		/// <param name="userName">Name des Anwenders.</param>
		/// <returns>
		/// <b>true:</b> Die Ergebnisse einer Energiemessung des Benutzers sind vorhanden.<br/>
		/// <b>false:</b> Die Ergebnisse einer Energiemessung des Benutzers sind nicht vorhanden.
		/// </returns>
		public bool SessionDataExists(string userName)
		{
			// A missing entry is recognised by a change date of DateTime.MinValue.
			DateTime dataChangeDate = GetXmlDataChangeDate(XmlDataKey.GetMeterReadingKey(userName));
			// Haben die Ergebnisse einer Energiemessung einen Inhalt - dazu darf der Änderungszeitpunkt nicht DateTime.MinValue entsprechen?
			return dataChangeDate > DateTime.MinValue;
		}

		/// <summary>
		/// Prüft das Vorhandensein des Hash-Wertes der gespeicherten Ergebnisse einer Energiemessung.
		/// </summary>
		/// <param name="userName">Name des Anwenders.</param>
		/// <returns>
		/// <b>true:</b> Der Hash-Wert der Ergebnisse einer Energiemessung des Benutzers ist vorhanden.<br/>
		/// <b>false:</b> Der Hash-Wert der Ergebnisse einer Energiemessung des Benutzers ist nicht vorhanden.
		/// </returns>
		public bool SessionDataHashValueExists(string userName)
		{
			DateTime changeDate = GetXmlDataChangeDate(XmlDataKey.GetMeterReadingHashKey(userName));
			// Haben die Ergebnisse einer Energiemessung einen Inhalt - dazu darf der Änderungszeitpunkt nicht DateTime.MinValue entsprechen?
			return changeDate > DateTime.MinValue;
		}

		/// <summary>
		/// Prüft das Vorhandensein des Status der Datenübertragung der gespeicherten Ergebnisse einer Energiemessung.
		/// </summary>
		/// <param name="userName">Name des Anwenders.</param>
		/// <returns>
		/// <b>true:</b> Der Status der Datenübertragung der Ergebnisse einer Energiemessung des Benutzers ist vorhanden.<br/>
		/// <b>false:</b> Der Status der Datenübertragung der Ergebnisse einer Energiemessung des Benutzers ist nicht vorhanden.
		/// </returns>
		public bool SessionDataStatusExists(string userName)
		{
			DateTime changeDate = GetXmlDataChangeDate(XmlDataKey.GetMeterReadingStatusKey(userName));
			// Ist der Status einer Energiemessung des Benutzers vorhanden?
			return changeDate > DateTime.MinValue;
		}

		/// <summary>
		/// Schreibt die Aufzeichnung über die Ergebnisse der Energiemessungen des Benutzers als JSON-Text in den Speicher.
		/// </summary>
		/// <param name="sessionData">SitzungsDaten</param>
		/// <returns>
		/// <b>true:</b> Schreiben der Daten ist erfolgreich.
		/// </returns>
		public bool StoreSessionData(SessionData sessionData)
		{
			string jsonText = createJsonText(sessionData);
			string key = XmlDataKey.GetMeterReadingKey(sessionData.UserName);
			string cmt = string.Format("EnergyMeterData of user '{0}'", sessionData.UserName);
			UpdateXmlData(key, cmt, jsonText);
			return true;
		}

		/// <summary>
		/// Schreibt die SitzungsDaten unter einem Backup-Namen weg.
		/// </summary>
		/// <param name="sessionData">SitzungsDaten</param>
		/// <param name="backupName">Name des Backups</param>
		/// <returns>true, wenn das Backup erfolgreich war</returns>
		public bool BackupSessionData(SessionData sessionData, string backupName)
		{
			try
			{
				string jsonText = createJsonText(sessionData);
				string key = XmlDataKey.GetMeterReadingKey(sessionData.UserName);
				string cmt = "EnergyMeterData of user '" + sessionData.UserName + "', Backup '" + backupName + "'";
				// A backup is stored next to the live data under the meter reading key plus an
				// underscore and the backup name, so the same name overwrites the earlier backup.
				UpdateXmlData(key + "_" + backupName, cmt, jsonText);
				return true;
			}
			catch (Exception exc)
			{
				// Errors are logged and reported as false instead of being thrown.
				InsertLog(Guid.NewGuid(), exc.Message, DateTime.UtcNow, 2, 100, "ProjectManager");
				return false;
			}
		}

		/// <summary>
		/// Schreibt den Hash-Wert der Aufzeichnungen über die Ergebnisse der Energiemessungen des Benutzers in den Speicher.
		/// </summary>
		public void StoreSessionDataHashValue(SessionData sessionData)
		{
			string jsonText = createJsonText(sessionData);
			StoreSessionDataHashValue(sessionData.UserName, jsonText);
		}

		/// <summary>
		/// Schreibt den Hash-Wert der als JSON-Text übergebene Aufzeichnung über die Ergebnisse der Energiemessungen des Benutzers in den Speicher.
		/// </summary>
		public void StoreSessionDataHashValue(string userName, string jsonText)
		{
			// string.GetHashCode on .NET Framework is stable only within the same runtime and
			// bitness. The comparison value therefore has to come from the same kind of process.
			StoreSessionDataHashValue(userName, jsonText.GetHashCode());
		}

		/// <summary>
		/// Schreibt den Hash-Wert der als JSON-Text übergebene Aufzeichnung über die Ergebnisse der Energiemessungen des Benutzers in den Speicher.
		/// </summary>
		public void StoreSessionDataHashValue(string userName, int hashValue)
		{
			string cmt = string.Format("EnergyMeterDataHashValue of user '{0}'", userName);
			string key = XmlDataKey.GetMeterReadingHashKey(userName);
			UpdateXmlData(key, cmt, hashValue.ToString());
		}

		/// <summary>
		/// Schreibt den Status der Aufzeichnungen über die Datenübertragung der Ergebnisse der Energiemessungen des Benutzers in den Speicher.
		/// </summary>
		public bool StoreSessionDataStatus(string userName, DeviceStatus status)
		{
			string cmt = string.Format("EnergyMeterStatus of user '{0}'", userName);
			string key = XmlDataKey.GetMeterReadingStatusKey(userName);
			UpdateXmlData(key, cmt, status.ToString());
			return true;
		}

		/// <summary>
		/// Löscht die Aufzeichnungen über die Ergebnisse der Energiemessungen des Benutzers.
		/// </summary>
		/// <param name="userName">Name des Benutzers, der sie aufgezeichnet hat</param>
		/// <returns>true, wenn das erfolgreich war</returns>
		public bool DeleteSessionData(string userName)
		{
			// Ist die Session vom Status "WARTE DASS DATEN ANGEFORDERT WERDEN" auf den Status "FERTIG" zu setzen?
			DeleteXmlData(XmlDataKey.GetMeterReadingKey(userName));
			// The data and the hash are removed together, so that no hash survives for data that
			// is gone.
			DeleteXmlData(XmlDataKey.GetMeterReadingHashKey(userName));
			// An existing status is replaced with Finished instead of being removed. A user who
			// never had a status gets none.
			if (SessionDataStatusExists(userName))
			{
				DeleteXmlData(XmlDataKey.GetMeterReadingStatusKey(userName));
				StoreSessionDataStatus(userName, DeviceStatus.Finished);
			}
			return true;
		}

		/// <summary>
		/// Liest aus den Speicher die Aufzeichnungen über die Datenübertragung der Ergebnisse der Energiemessungen ein.
		/// </summary>
		/// <param name="userName">Name des Benutzers, der sie aufgezeichnet hat</param>
		/// <returns>Status der Datenübertragung</returns>
		public DeviceStatus ReadSessionDataStatus(string userName)
		{
			string status = GetXmlData(XmlDataKey.GetMeterReadingStatusKey(userName));
			if (string.IsNullOrEmpty(status))
			{
				return DeviceStatus.Undefined;
			}
			DeviceStatus sessionStatus = DeviceStatus.Undefined;
			try
			{
				// Enum.Parse is case-sensitive here; unknown text stays Undefined through the
				// empty catch.
				sessionStatus = (DeviceStatus)Enum.Parse(typeof(DeviceStatus), status);
			}
			catch { }
			return sessionStatus;
		}

		#endregion IEnergyMeterReadingDAL members

		#endregion methods
	}
}
