/*
 * Provides static checks for rule-protected items: stored documents, charts, user pages and
 * workflow assignments. For documents, the owner (matched by name without regard to case) is
 * allowed. Anyone else is judged by the document's edit or read rule through
 * SecuredBase.Authorize, and an empty rule denies. Unlike cost centers, where an empty rule means
 * everyone may read, here it denies.
 */
using System;
using Obveza.VisualEnergy4.Definitions.Reporting;

namespace Obveza.VisualEnergy4.Definitions.Security.SecuredObjects
{
    public static class SecuredWithRule
    {
        /// <summary>
        /// Only the owner passes; no rule is consulted.
        /// </summary>
        public static bool MayChangeOwner(string userName, StoredDocument storedDocument)
        {
            // A null or empty user name throws rather than returning false.
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException(nameof(userName));
            if (userName.ToLower().Equals(storedDocument.Owner.ToLower()))
                return true;
            return false;
        }

        public static bool MayEditStoredDocument(string userName, StoredDocument storedDocument)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException(nameof(userName));
            if (userName.ToLower().Equals(storedDocument.Owner.ToLower()))
                return true;
            if (string.IsNullOrEmpty(storedDocument.EditRule))
                return false;
            return SecuredBase.Authorize(userName, storedDocument.EditRule);
        }

        public static bool MayReadStoredDocument(string userName, StoredDocument storedDocument)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException(nameof(userName));
            if (userName.ToLower().Equals(storedDocument.Owner.ToLower()))
                return true;
            if (string.IsNullOrEmpty(storedDocument.ReadRule))
                return false;
            return SecuredBase.Authorize(userName, storedDocument.ReadRule);
        }

        /// <summary>
        /// No empty-rule check is needed here because Authorize itself returns false for an empty
        /// rule.
        /// </summary>
        public static bool MayUseChart(string userName, string rule)
        {
            return SecuredBase.Authorize(userName, rule);
        }

        public static bool MayUseUserPage(string userName, string rule)
        {
            return SecuredBase.Authorize(userName, rule);
        }

        public static bool MayEditWorkflowAssignments(string userName, string rule)
        {
            // Repeats Authorize's own empty-rule test, so the result is the same either way.
            if (string.IsNullOrEmpty(rule))
                return false;
            return SecuredBase.Authorize(userName, rule);
        }
    }
}
