/*
 * Disposable presenter shown modally over a parent window, with a Closed event.
 */
using System;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Presentation
{
    public interface IPresenter : IDisposable
    {
        DialogResult ShowDialog(IWin32Window parentWindow);

        event EventHandler Closed;
    }
}
