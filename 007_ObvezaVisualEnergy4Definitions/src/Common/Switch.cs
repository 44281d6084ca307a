/*
 * Represents a named switch whose switching state can be queried as open or closed; instances
 * print as their name.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Globalization;

    using Base;

    /// <summary>
    /// Summary description for Switch.
    /// </summary>
    [Serializable]
    public class Switch : NamedObjectBase
    {
        public override String ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "{0}", Name);
        }

        #region Fields

        private SwitchingStates state;

        #endregion

        #region Constructors

        /// <summary>
        /// State keeps the enum's default value.
        /// </summary>
        public Switch()
        {
        }

        public Switch(SwitchingStates state)
        {
            this.State = state;
        }

        public Switch(SwitchingStates state, String name)
        {
            this.State = state;
            this.Name = name;
        }

        #endregion Constructors

        #region Properties

        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Switch;
            }
        }

        public SwitchingStates State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// Each check compares the state with exactly one enum value, so a state that is neither
        /// Closed nor Open makes both return false.
        /// </summary>
        public Boolean IsClosed()
        {
            return this.state == SwitchingStates.Closed;
        }

        public Boolean IsOpen()
        {
            return this.state == SwitchingStates.Open;
        }

        #endregion Properties
    }
}
