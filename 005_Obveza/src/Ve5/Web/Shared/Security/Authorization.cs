using System;
using System.Linq;

namespace Ve5.Web.Shared.Security
{
    /// <summary>
    /// Stores data about access level concerning project locations and measurings for given user roles.
    /// </summary>
    public class Authorization
    {
        /// <summary>
        /// ID in authorization table
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Role to whom this right applies
        /// </summary>
        public string RoleId { get; set; }

        /// <summary>
        /// Building or Measuring
        /// </summary>
        public AccessLevel AccessLevel { get; set; }

        /// <summary>
        /// CRUD operations
        /// </summary>
        public Permissions Permission { get; set; }

        /// <summary>
        /// Used target type, whether building or measuring
        /// </summary>
        public string TargetType { get; set; }


        /// <summary>
        /// Starts empty so that the placeholder checks and the Get*Guid methods can split it before
        /// any value is assigned.
        /// </summary>
        private string targetId = string.Empty;
        /// <summary>
        /// Project|Building Id or Project|Building|Measuring Id depending on the targetType.
        /// </summary>
        public string TargetId 
        {
            get { return targetId.Trim(); }
            // The value is stored lower-cased, and assigning null throws NullReferenceException.
            // Surrounding whitespace stays in the field and is removed only when read.
            set { targetId = value.ToLower(); }
        }

        public virtual AspNetRole Role { get; set; }

        /// <summary>
        /// If target id is a placeholder for referring all locations / measurings.
        /// </summary>
        public bool IsPlaceholder
        {
            get
            {
                string[] split = TargetId.Split('|','\u0001');
                switch (TargetType)
                {
                    case "P": return false;
                    case "L":
                        if (split.Length <= 1) return false;
                        return split[1] == "*";
                    case "M":
                        if (split.Length <= 2) return false;
                        return split[2] == "*";
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// If target id is a placeholder for referring all locations / measurings.
        /// </summary>
        public bool IsDoublePlaceholder
        {
            get
            {
                switch (TargetType)
                {
                    case "P":
                    case "L":
                    default:
                        return false;
                    case "M":
                        // True only when both the location and the medium segment are "*", as in
                        // "p|*|*".
                        string[] split = TargetId.Split('|','\u0001');
                        return (split.Length > 2) && (split[1] == "*") && (split[2] == "*");
                }
            }
        }

        /// <summary>
        /// Reads project GUID from TargetId.
        /// </summary>
        /// <returns>Project GUID</returns>
        public Guid GetProjectGuid()
        {
            // Segment 0 holds the project id for all three target types.
            string[] split = TargetId.Split('|', '\u0001');
            switch (TargetType)
            {
                case "P":
                case "L":
                case "M":
                    break;
                default:
                    throw new InvalidOperationException("Calling method GetLocationGuid is not valid for authorizations of target type '" + TargetType + "'.");
            }
            if (split.Length < 1) throw new InvalidOperationException("Target id " + TargetId + " is invalid for target type '" + TargetType + "'.");

            Guid locationId;
            if (!Guid.TryParse(split[0], out locationId)) throw new InvalidOperationException("Error parsing location GUID from value '" + split[0] + "', target type '" + TargetType + "'.");

            return locationId;
        }

        /// <summary>
        /// Reads location GUID from TargetId.
        /// </summary>
        /// <returns>Location GUID</returns>
        public Guid GetLocationGuid()
        {
            // A "*" location segment fails to parse and throws, so check IsPlaceholder or
            // IsDoublePlaceholder before calling this.
            string[] split = TargetId.Split('|', '\u0001');
            switch (TargetType)
            {
                case "L":
                case "M":
                    break;
                default:
                    throw new InvalidOperationException("Calling method GetLocationGuid is not valid for authorizations of target type '" + TargetType + "'.");
            }
            if (split.Length < 2) throw new InvalidOperationException("Target id " + TargetId + " is invalid for target type '" + TargetType + "'.");

            Guid locationId;
            if (!Guid.TryParse(split[1], out locationId)) throw new InvalidOperationException("Error parsing location GUID from value '" + split[1] + "', target type '" + TargetType + "'.");

            return locationId;
        }

        /// <summary>
        /// Reads medium GUID from TargetId.
        /// </summary>
        /// <returns>Medium GUID</returns>
        public Guid GetMediumGuid()
        {
            // A "*" medium segment also throws here, so wildcard rows must be filtered out first.
            string[] split = TargetId.Split('|', '\u0001');
            switch (TargetType)
            {
                case "M":
                    break;
                default:
                    throw new InvalidOperationException("Calling method GetLocationGuid is not valid for authorizations of target type '" + TargetType + "'.");
            }
            if (split.Length < 3) throw new InvalidOperationException("Target id " + TargetId + " is invalid for target type '" + TargetType + "'.");

            Guid mediumId;
            if (!Guid.TryParse(split[2], out mediumId)) throw new InvalidOperationException("Error parsing medium GUID from value '" + split[2] + "', target type '" + TargetType + "'.");

            return mediumId;
        }
    }
}
