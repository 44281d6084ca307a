/*
 * Declares a way to copy values from a source into the implementer.
 */
namespace Obveza.Utility.Obis
{
	public interface IOverwriteable<T>
	{
		bool Overwrite(T source);
	}
}
