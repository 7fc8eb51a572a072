using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    /// <summary>
    /// Defines an object that arranges and sizes it's child elements.
    /// </summary>
    public interface ILayout
    {
        void AddNew(IDrawable element);
        void Remove(IDrawable element);
        void Realign(IDrawable element);
        /// <summary>
        /// The index overload places the element at that position in the layout's order.
        /// </summary>
        void Realign(IDrawable element, int index);
        IDrawable GetElementAt(int index);
        int ElementCount { get; }
        int IndexOf(IDrawable element);
        Size Size { get; }
        /// <summary>
        /// The factor is decimal, like IDrawable.Zoom.
        /// </summary>
        void Zoom(decimal factor);
    }
}
