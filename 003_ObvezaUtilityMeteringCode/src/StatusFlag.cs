/*
 * Models a one-character metering status with a numeric priority in two code families: the letter
 * codes (' ', E, V, G, F) and the digit codes ('0' to '4', plus '9' for unknown), each running
 * from priority 5 for OK down to 1 for missing. FromChar parses a character into a flag, and
 * EnsureVe4Status converts letter codes to the digit codes of equal priority. Min and Max choose
 * between two flags by priority, and IsUsable applies a priority threshold. The static properties
 * build a fresh instance on every read, so flags are compared by their Status character through
 * the overridden equality members rather than by reference.
 */
using System;

namespace Obveza.Utility.MeteringCode
{
    public class StatusFlag
    {
        private StatusFlag() { }

        private StatusFlag(int priority, char status)
        {
            Priority = priority;
            Status = status;
        }

        public int Priority
        {
            get;
            set;
        }

        public char Status
        {
            get;
            set;
        }

        /// <summary>
        /// Returns whichever flag has the larger Priority number, or value1 on a tie. For example,
        /// Min(MC_OK with 5, MC_MISSING with 1) yields MC_OK, and VE4_UNKNOWN with 9 wins against
        /// every other flag. A null argument throws when its Priority is read.
        /// </summary>
        public static StatusFlag Min(StatusFlag value1, StatusFlag value2)
        {
            if (value1.Priority >= value2.Priority)
            {
                return value1;
            }
            else
            {
                return value2;
            }
        }

        /// <summary>
        /// Returns the flag with the smaller Priority number, or value1 on a tie, so Max(MC_OK,
        /// MC_MISSING) yields MC_MISSING.
        /// </summary>
        public static StatusFlag Max(StatusFlag value1, StatusFlag value2)
        {
            if (value1.Priority <= value2.Priority)
            {
                return value1;
            }
            else
            {
                return value2;
            }
        }

        /// <summary>
        /// Each read builds a new instance, and the setters are public, so changing a returned flag
        /// does not affect later reads of this property.
        /// </summary>
        public static StatusFlag MC_OK
        {
            get
            {
                return new StatusFlag(5, ' ');
            }
        }

        public static StatusFlag MC_ALTERNATE
        {
            get
            {
                return new StatusFlag(4, 'E');
            }
        }

        public static StatusFlag MC_TEMPORARY
        {
            get
            {
                return new StatusFlag(3, 'V');
            }
        }

        public static StatusFlag MC_INVALID
        {
            get
            {
                return new StatusFlag(2, 'G');
            }
        }

        public static StatusFlag MC_MISSING
        {
            get
            {
                return new StatusFlag(1, 'F');
            }
        }

        public static StatusFlag VE4_OK
        {
            get
            {
                return new StatusFlag(5, '0');
            }
        }

        public static StatusFlag VE4_ALTERNATE
        {
            get
            {
                return new StatusFlag(4, '1');
            }
        }

        public static StatusFlag VE4_TEMPORARY
        {
            get
            {
                return new StatusFlag(3, '2');
            }
        }

        public static StatusFlag VE4_INVALID
        {
            get
            {
                return new StatusFlag(2, '3');
            }
        }

        public static StatusFlag VE4_MISSING
        {
            get
            {
                return new StatusFlag(1, '4');
            }
        }

        /// <summary>
        /// Priority 9 sits above OK's 5, so Min prefers this flag and IsUsable accepts it.
        /// </summary>
        public static StatusFlag VE4_UNKNOWN
        {
            get
            {
                return new StatusFlag(9, '9');
            }
        }

        public static StatusFlag FromChar(char c)
        {
            switch(c)
            {
                case ' ':
                    return StatusFlag.MC_OK;
                case 'E':
                    return StatusFlag.MC_ALTERNATE;
                case 'V':
                    return StatusFlag.MC_TEMPORARY;
                case 'G':
                    return StatusFlag.MC_INVALID;
                case 'F':
                    return StatusFlag.MC_MISSING;
                case '0':
                    return StatusFlag.VE4_OK;
                case '1':
                    return StatusFlag.VE4_ALTERNATE;
                case '2':
                    return StatusFlag.VE4_TEMPORARY;
                case '3':
                    return StatusFlag.VE4_INVALID;
                case '4':
                    return StatusFlag.VE4_MISSING;
                // Unbekannt ist VE4.
                default:
                    // Every character not listed falls here, '9' included.
                    return StatusFlag.VE4_UNKNOWN;
            }
        }

        public override string ToString()
        {
            return this.Status.ToString();
        }

        /// <summary>
        /// Compares Status characters to map each letter code to the digit code of the same
        /// priority. Digit codes, unknown flags and null pass through unchanged.
        /// </summary>
        public static StatusFlag EnsureVe4Status(StatusFlag statusFlag)
        {
            if (statusFlag == StatusFlag.MC_OK)
            {
                return StatusFlag.VE4_OK;
            }
            else if (statusFlag == StatusFlag.MC_ALTERNATE)
            {
                return StatusFlag.VE4_ALTERNATE;
            }
            else if (statusFlag == StatusFlag.MC_TEMPORARY)
            {
                return StatusFlag.VE4_TEMPORARY;
            }
            else if (statusFlag == StatusFlag.MC_INVALID)
            {
                return StatusFlag.VE4_INVALID;
            }
            else if (statusFlag == StatusFlag.MC_MISSING)
            {
                return StatusFlag.VE4_MISSING;
            }
            else 
            {
                return statusFlag;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) 
            { 
                return false; 
            }

            StatusFlag sf = obj as StatusFlag;
            if ((object) sf == null)
            {
                return false;
            }

            // Only Status is compared, so two flags with the same character but different Priority
            // values are equal.
            return this.Status == sf.Status;
        }

        public bool Equals(StatusFlag sf)
        {
            if ((object)sf == null) 
            { 
                return false; 
            }

            return this.Status == sf.Status;
        }

        public override int GetHashCode()
        {
            // The char widens to its integer code, which keeps the hash consistent with
            // Status-only equality.
            return this.Status;
        }

        public static bool operator ==(StatusFlag a, StatusFlag b)
        {
            // Also covers the case where both operands are null, which count as equal.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // Casting to object keeps these null checks from calling this operator recursively.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Status == b.Status;
        }

        public static bool operator !=(StatusFlag a, StatusFlag b)
        {
            return !(a == b);
        }

        public static bool IsUsable(StatusFlag statusFlag)
        {
            if (statusFlag == null)
            {
                return false;
            }

            // The threshold is 4, so OK, alternate and unknown (9) flags pass, while temporary
            // (3), invalid (2) and missing (1) do not.
            return statusFlag.Priority >= (VE4_ALTERNATE.Priority);
        }
    }
}
