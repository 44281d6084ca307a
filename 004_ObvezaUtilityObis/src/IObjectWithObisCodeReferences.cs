/*
 * Empty marker interface; EnergyMeter and Transformation both implement it without adding members.
 */
namespace Obveza.Utility.Obis
{
    public interface IObjectWithObisCodeReferences
    {
    }
}
