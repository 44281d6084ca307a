/*
 * Holds one switch event and converts it to and from a single decimal for storage. GetDBValue
 * packs the flags, cause, line, priority and UnUsedBytes into a 64-bit integer and divides it by
 * 1000. FromDBValue reverses that packing. The timestamp and the Status string are passed beside
 * the number rather than stored in it.
 */
namespace Obveza.VisualEnergy4.Definitions.SwitchAction
{
    using System;

    public class SwitchAction : ISwitchAction, ICloneable
    {
        public static readonly string DefaultStatus;

        static SwitchAction()
        {
            DefaultStatus = " ";
        }

        public SwitchAction()
        {
            TimeStamp = DateTime.MinValue;
            State = false;
            SwitchType = SwitchActionTypes.ContactOpened;
            Source = SwitchActionSources.Unknown;
            Cause = SwitchActionCauses.Unknown;
            // 255 is the largest byte value, so a new action starts with Line and Priority at
            // their maximum.
            Line = 255;
            Priority = 255;
            Status = DefaultStatus;
        }
        
        public DateTime TimeStamp { get; set; }

        public bool State { get; set; }

        public SwitchActionTypes SwitchType { get; set; }

        public SwitchActionSources Source { get; set; }

        public SwitchActionCauses Cause { get; set; }

        public byte Line { get; set; }

        public byte Priority { get; set; }

        public decimal GetDBValue()
        {
            // Bit 0 holds State, bits 1–4 SwitchType and bits 5–7 Source, which are the masks
            // FromDBValue applies. The OR round-trips only while the enum values stay inside those
            // bits.
            var b0 = (byte) (((State ? 1 : 0) | (byte) SwitchType | (byte) Source));
            var b1 = (byte) Cause;
            var b2 = Line;
            var b3 = Priority;
            var bu = BitConverter.GetBytes(UnUsedBytes);
            var b4 = bu[0];
            var b5 = bu[1];
            var b6 = bu[2];
            var b7 = bu[3];
            var i = (uint) (b0 + b1 * 0x100 + b2 * 0x10000 + b3 * 0x1000000) + b4 * 0x100000000ul + b5 * 0x10000000000ul + b6 * 0x1000000000000ul + b7 * 0x100000000000000ul;
            // 67305985 becomes 67305.985, and FromDBValue multiplies by 1000 to get the integer
            // back.
            return new decimal(i) / new decimal(1000);
        }

        public static SwitchAction FromDBValue(DateTime timestamp, decimal value, string state)
        {
            var v = new SwitchAction
            {
                TimeStamp = timestamp
            };
            // decimal.ToUInt64 drops any fraction left after scaling and throws OverflowException
            // when the result is outside the ulong range.
            ulong iValue = decimal.ToUInt64(value * new decimal(1000));
            var b0 = (byte) (iValue & 0xff);
            var b1 = (byte) ((iValue & 0xff00) >> 8);
            var b2 = (byte) ((iValue & 0xff0000) >> 16);
            var b3 = (byte) ((iValue & 0xff000000) >> 24);
            var b4 = (byte) ((iValue & 0xff00000000) >> 32);
            var b5 = (byte) ((iValue & 0xff0000000000) >> 40);
            var b6 = (byte) ((iValue & 0xff000000000000) >> 48);
            var b7 = (byte) ((iValue & 0xff00000000000000) >> 56);
            v.State = (b0 & 1) == 1;
            v.Source = (SwitchActionSources) (b0 & 0xe0);
            v.SwitchType = (SwitchActionTypes) (b0 & 0x1e);
            v.Cause = (SwitchActionCauses) b1;
            v.Line = b2;
            v.Priority = b3;
            v.Status = state;
            // BitConverter reassembles bytes 4–7 in the same machine byte order GetBytes used to
            // split them, so UnUsedBytes round-trips.
            var i = BitConverter.ToUInt32(new[] {b4, b5, b6, b7}, 0);
            v.UnUsedBytes = i;
            return v;
        }
        
        public override string ToString()
        {
            return string.Format($"{TimeStamp}; line {Line}; {(State ? "on" : "off")}; {Cause}");
        }

        #region ISwitchAction members

        public string Status { get; set; }

        public uint UnUsedBytes { get; set; }

        #endregion ISwitchAction members

        #region ICloneable members

        /// <summary>
        /// Copies all nine properties into a new instance.
        /// </summary>
        public object Clone()
        {
            return new SwitchAction
            {
                Cause = Cause,
                Line = Line,
                Priority = Priority,
                Source = Source,
                State = State,
                Status = Status,
                SwitchType = SwitchType,
                TimeStamp = TimeStamp,
                UnUsedBytes = UnUsedBytes
            };
        }

        #endregion ICloneable members

        #region ISwitchAction members

        public virtual DateTime ExtractSwitchOffTimeUtc()
        {
            return DateTime.MinValue;
        }

        public virtual TimeSpan SwitchOffDurationMax
        {
            // 16777215 seconds is 2^24 − 1, the largest value three bytes can hold.
            get { return TimeSpan.FromSeconds(16777215.0); }
        }

        #endregion ISwitchAction members
    }
}
