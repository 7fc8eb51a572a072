namespace BELTETRA.Core
{
    /// <summary>
    /// Typed clone.
    /// </summary>
    public interface ICloneable<T>
    {
        T Clone();
    }
}
