/*
 * Base view contract: disposable, with a Disposing flag and a Disposed event.
 */
using System;

namespace BELTETRA.Organizer.Presentation
{
    public interface IView : IDisposable
    {
        bool Disposing { get; }

        event EventHandler Disposed;
    }
}
