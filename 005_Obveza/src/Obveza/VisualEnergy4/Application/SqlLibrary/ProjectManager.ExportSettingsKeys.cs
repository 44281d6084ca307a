/*
 * Builds and parses semicolon-separated keys of the form "Name;Prop=value;…" for cost center data
 * and for cost center and energy benefit export settings. Each parser splits the key on ';' and
 * then each section on '='. A section without '=' must equal the key's name, ignoring case. Named
 * sections fill out-parameters, and an unknown property throws. After the loop, sentinel defaults
 * show which required values were never supplied. The Get…Key builders produce strings that their
 * matching parser accepts, and the remaining nested types are plain data holders, an interface and
 * enums.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Web;
using Obveza.Utility.DotNet;
using Obveza.Utility.MeteringCode;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Licence;
using Obveza.VisualEnergy4.Definitions.LoadProfile;
using Obveza.VisualEnergy4.Definitions.Workflow;
using Obveza.VisualEnergy4.Web.D3Chart;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager : ManagerBase, IEnergyMeterReadingDAL, ITariffDAL, IFileInfoDAL, ILoadProfileDAL, IExportSettingsDAL
    {
        public static partial class CostCenterDataKey
        {
            /// <summary>
            /// Thrown by ParseCostCenterDataKey for structural problems only; malformed values such
            /// as a bad Guid, a non-numeric integer or a short date string surface as the
            /// framework's own exceptions instead.
            /// </summary>
            public class InvalidCostCenterDataKey : Exception
            {
                public InvalidCostCenterDataKey()
                {
                }

                public InvalidCostCenterDataKey(string message)
                    : base(message)
                {
                }
            }

            /// <summary>
            /// Section order does not matter, and a repeated property simply overwrites the earlier
            /// value. Only ObjectId, ObisCode, FirstDate and LastDate are required; ObjectType and
            /// ObisGroupA fall back to defaults.
            /// </summary>
            public static void ParseCostCenterDataKey(string key, out Guid objectGuid, out ObjectType objectType,
                out ObisGroupA obisGroupA, out ObisCode obisCode, out DateTime firstDate, out DateTime lastDate)
            {
                // A trailing ';' yields an empty section, which has no '=' and so fails the name
                // check and throws.
                string[] splited = key.Split(";".ToCharArray());
                // Only the count is checked here, so a key with seven sections still needs the
                // right property names to pass.
                if (splited.Length < 7)
                    throw new InvalidCostCenterDataKey(string.Format(
                        "Invalid datakey, 7 sections expected, {0} sections found", splited.Length));
                // Guid.Empty, ObisCode.Empty and DateTime.MinValue act as "not set" markers that
                // the check after the loop relies on.
                objectGuid = Guid.Empty;
                obisGroupA = ObisGroupA.UTM;
                obisCode = ObisCode.Empty;
                firstDate = DateTime.MinValue;
                lastDate = DateTime.MinValue;
                // When ObjectType is absent, the result is the bitwise OR of these six types
                // rather than a single type.
                objectType = ObjectType.Project | ObjectType.DistributionPlan | ObjectType.DistributingPlant |
                             ObjectType.DistributionNet | ObjectType.Installation | ObjectType.MeteringPoint;
                foreach (string s in splited)
                {
                    string[] v = s.Split("=".ToCharArray());
                    if (v.Length == 1)
                    {
                        // Case-insensitive compare via ToLower on both sides; property names below
                        // are lowered culture-invariantly.
                        if (v[0].ToLower() != "CostCenterData".ToLower())
                            throw new InvalidCostCenterDataKey(string.Format(
                                "Invalid name of datakey: '{0}', expected 'CostCenterData'", v[0]));
                    }
                    else
                    {
                        switch (v[0].ToLowerInvariant())
                        {
                            case "objectid":
                                objectGuid = new Guid(v[1]);
                                break;
                            case "objecttype":
                                // Any integer is cast without checking that it is a defined
                                // member; int.Parse throws FormatException on non-numeric text.
                                objectType = (ObjectType) int.Parse(v[1]);
                                break;
                            case "obisgroupa":
                                obisGroupA = (ObisGroupA) int.Parse(v[1]);
                                break;
                            case "obiscode":
                                // An unmatched code presumably comes back as ObisCode.Empty, which
                                // the final check then rejects as missing.
                                obisCode = ObisCode.FindCode(v[1]);
                                break;
                            case "firstdate":
                                // Expects the layout yyyyMMdd?HHmm: year at 0–3, month at 4–5, day
                                // at 6–7, any single separator at 8, hour at 9–10 and minute at
                                // 11–12. Seconds are always zero, and text shorter than 13
                                // characters makes Substring throw.
                                firstDate = new DateTime(int.Parse(v[1].Substring(0, 4)),
                                    int.Parse(v[1].Substring(4, 2)),
                                    int.Parse(v[1].Substring(6, 2)),
                                    int.Parse(v[1].Substring(9, 2)),
                                    int.Parse(v[1].Substring(11, 2)),
                                    0);
                                break;
                            case "lastdate":
                                lastDate = new DateTime(int.Parse(v[1].Substring(0, 4)),
                                    int.Parse(v[1].Substring(4, 2)),
                                    int.Parse(v[1].Substring(6, 2)),
                                    int.Parse(v[1].Substring(9, 2)),
                                    int.Parse(v[1].Substring(11, 2)),
                                    0);
                                break;
                            // Reaching here means the section had '=' but an unrecognised name,
                            // including a second occurrence of the key name written with '='.
                            default:
                                throw new InvalidCostCenterDataKey(string.Format(
                                    "Invalid property: {0}, expected 'ObjectId | ObjectType | ObisGroupA | ObisCode | FirstDate | LastDate'",
                                    v[0]));
                        }
                    }
                }

                // Runs after all sections, so a required property missing from an otherwise
                // well-formed key is reported here rather than inside the loop.
                if (objectGuid.Equals(Guid.Empty) || obisCode == ObisCode.Empty || firstDate == DateTime.MinValue ||
                    lastDate == DateTime.MinValue)
                    throw new InvalidCostCenterDataKey(
                        string.Format("Invalid datakey: At least one value is null or empty"));
            }
        }

        /// <summary>
        /// Pairs a key builder with its parser, so a key made by GetCostCenterExportSettingsKey
        /// round-trips back to the same project Guid.
        /// </summary>
        public static class CostCenterExportSettingsKey
        {
            /// <summary>
            /// {0} receives a Guid, which string.Format renders in its default hyphenated form; new
            /// Guid in the parser reads that form back.
            /// </summary>
            private const string CostCenterExportSettingsKeyPattern = "CostCenterExportSettings;ProjectId={0}";

            public static string GetCostCenterExportSettingsKey(Guid projectGuid)
            {
                return string.Format(CostCenterExportSettingsKeyPattern, projectGuid);
            }

            public class InvalidCostCenterExportSettingsKey : Exception
            {
                public InvalidCostCenterExportSettingsKey()
                {
                }

                public InvalidCostCenterExportSettingsKey(string message)
                    : base(message)
                {
                }
            }

            /// <summary>
            /// Same scheme as the cost center data parser, but with ProjectId as the single
            /// required property; the name section may appear in any position.
            /// </summary>
            public static void ParseCostCenterExportSettingsKey(string key, out Guid projectGuid)
            {
                string[] splited = key.Split(";".ToCharArray());
                // The smallest valid key is the name plus ProjectId, hence two sections.
                if (splited.Length < 2)
                    throw new InvalidCostCenterExportSettingsKey(string.Format(
                        "Invalid datakey, 2 sections expected, {0} sections found", splited.Length));
                projectGuid = Guid.Empty;
                foreach (string s in splited)
                {
                    string[] v = s.Split("=".ToCharArray());
                    if (v.Length == 1)
                    {
                        if (v[0].ToLower() != "CostCenterExportSettings".ToLower())
                            throw new InvalidCostCenterExportSettingsKey(string.Format(
                                "Invalid name of datakey: '{0}', expected 'CostCenterExportSettings'", v[0]));
                    }
                    else
                    {
                        // Uses culture-sensitive ToLower, unlike ToLowerInvariant in the cost
                        // center data parser.
                        switch (v[0].ToLower())
                        {
                            case "projectid":
                                projectGuid = new Guid(v[1]);
                                break;
                            default:
                                throw new InvalidCostCenterExportSettingsKey(string.Format(
                                    "Invalid property: {0}, expected 'ProjectId'", v[0]));
                        }
                    }
                }

                // ProjectId missing, or given as an all-zero Guid, ends here with the same message
                // either way.
                if (projectGuid.Equals(Guid.Empty))
                    throw new InvalidCostCenterExportSettingsKey(
                        string.Format("Invalid datakey: At least one value is null or empty"));
            }
        }

        /// <summary>
        /// Mirrors CostCenterExportSettingsKey and differs only in the key name, so a cost center
        /// export key fails this parser's name check.
        /// </summary>
        public static class EnergyBenefitExportSettingsKey
        {
            private const string EnergyBenefitExportSettingsKeyPattern = "EnergyBenefitExportSettings;ProjectId={0}";

            public static string GetEnergyBenefitExportSettingsKey(Guid projectGuid)
            {
                return string.Format(EnergyBenefitExportSettingsKeyPattern, projectGuid);
            }

            public class InvalidEnergyBenefitExportSettingsKey : Exception
            {
                public InvalidEnergyBenefitExportSettingsKey()
                {
                }

                public InvalidEnergyBenefitExportSettingsKey(string message)
                    : base(message)
                {
                }
            }

            /// <summary>
            /// Accepts exactly the strings GetEnergyBenefitExportSettingsKey produces, plus case
            /// and order variations of them.
            /// </summary>
            public static void ParseEnergyBenefitExportSettingsKey(string key, out Guid projectGuid)
            {
                string[] splited = key.Split(";".ToCharArray());
                if (splited.Length < 2)
                    throw new InvalidEnergyBenefitExportSettingsKey(string.Format(
                        "Invalid datakey, 2 sections expected, {0} sections found", splited.Length));
                projectGuid = Guid.Empty;
                foreach (string s in splited)
                {
                    string[] v = s.Split("=".ToCharArray());
                    if (v.Length == 1)
                    {
                        if (v[0].ToLower() != "EnergyBenefitExportSettings".ToLower())
                            throw new InvalidEnergyBenefitExportSettingsKey(string.Format(
                                "Invalid name of datakey: '{0}', expected 'EnergyBenefitExportSettings'", v[0]));
                    }
                    else
                    {
                        switch (v[0].ToLower())
                        {
                            case "projectid":
                                projectGuid = new Guid(v[1]);
                                break;
                            default:
                                throw new InvalidEnergyBenefitExportSettingsKey(string.Format(
                                    "Invalid property: {0}, expected 'ProjectId'", v[0]));
                        }
                    }
                }

                if (projectGuid.Equals(Guid.Empty))
                    throw new InvalidEnergyBenefitExportSettingsKey(
                        string.Format("Invalid datakey: At least one value is null or empty"));
            }
        }

        /// <summary>
        /// A plain property bag with no behaviour; ObjectType here is a string, not the ObjectType
        /// enum the parsers use.
        /// </summary>
        public class PermissionInfo
        {
            public Guid Guid { get; set; }
            public string ObjectType { get; set; }
            public string Name { get; set; }
            public string Owner { get; set; }
            public string ReadRule { get; set; }
            public string EditRule { get; set; }
        }

        /// <summary>
        /// Every member takes the target object's Guid and an addParentIdentifier flag and returns
        /// a string. The metering point variant also takes a plan Guid, and the distributing plant
        /// variant a page number.
        /// </summary>
        public interface ILogMessageLinkHelper
        {
            string GetProjectEbusMasterScript(Guid guid, bool addParentIdentifier);
            string GetMeteringPointObisCodesScript(Guid guid, Guid planGuid, bool addParentIdentifier);
            string GetDistributingPlantViewScript(Guid guid, bool addParentIdentifier, int page);
            string GetDistributionPlanViewScript(Guid guid, bool addParentIdentifier);
            string GetLocationScript(Guid guid, bool addParentIdentifier);
            string GetProjectScript(Guid guid, bool addParentIdentifier);
        }

        /// <summary>
        /// Unknown is first, so default(PlaceHolders) and an uninitialised field both read as
        /// Unknown (value 0).
        /// </summary>
        private enum PlaceHolders
        {
            Unknown,
            Project,
            Location,
            DistributionPlan,
            DistributingPlant,
            MeteringPoint,
            EbusMaster,
            SwitchGroupLocation
        }

        /// <summary>
        /// Members take implicit values 0, 1 and 2, so reordering them changes the number any cast
        /// or stored value maps to.
        /// </summary>
        public enum DashboardDocumentTypes
        {
            ZIP,
            Picture,
            ProjectData
        }
    }
}
