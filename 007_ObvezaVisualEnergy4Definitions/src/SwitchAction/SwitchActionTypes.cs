/*
 * Switch action types encoded mostly as even numbers stepping by 2, paired so each closed, off or
 * inactive value is its counterpart plus 2; only LineFeedback is odd.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.SwitchAction
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(SwitchActionRes))]
    public enum SwitchActionTypes
    {
        ContactOpened = 0x0,
        ContactClosed = 0x2,
        SwitchGroupOn = 0x4,
        SwitchGroupOff = 0x6,
        LineActive = 0x8,
        LineInactive = 0xA,
        InputActive = 0xC,
        InputInactive = 0xE,
        StatelessEvent = 0x10,
        LineFeedback = 0x11
    }
}
