/*
 * Ties a presenter to its form. The constructor stores the view, turns the form's FormClosed into
 * the Closed event and the form's disposal into Dispose, and then registers the view's events.
 * Dispose acts once: it unregisters those events and raises Disposed.
 */
using System;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Presentation
{
    /// <summary>
    /// Base of all presenters: owns its view and binds the view's Request* events to the
    /// presenter's View_Request* methods.
    /// </summary>
    public abstract class Presenter<TView> : IPresenter where TView : Form, IView
    {
        private ViewEventRegister viewEventRegister;
        private bool isDisposed;

        /// <summary>
        /// Without a given view, a new TView is created through its parameterless constructor.
        /// </summary>
        protected Presenter()
            : this(Activator.CreateInstance<TView>())
        {
        }

        protected Presenter(TView view)
        {
            View = view;
            View.FormClosed += (sender, e) => OnClosed();
            View.Disposed += (sender, e) => Dispose();
            // Registration comes last because it is virtual and works on View, which must already
            // be set.
            RegisterViewEvents();
        }

        public TView View { get; private set; }

        public event EventHandler Closed;

        public event EventHandler Disposed;

        public DialogResult ShowDialog(IWin32Window parentWindow)
        {
            return View.ShowDialog(parentWindow);
        }

        protected bool ShowSubDialog(IPresenter presenter)
        {
            // Only OK counts as success, so Cancel or closing the sub-dialog any other way gives
            // false.
            return presenter.ShowDialog(View) == DialogResult.OK;
        }

        protected virtual void RegisterViewEvents()
        {
            viewEventRegister = new ViewEventRegister(this, View);
            viewEventRegister.RegisterEvents();
        }

        protected virtual void OnClosed()
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
            // The flag stops a second call, such as the one from the form's Disposed handler, from
            // unregistering or raising Disposed again.
            if (isDisposed)
                return;
            isDisposed = true;
            viewEventRegister?.UnregisterEvents();
            Disposed?.Invoke(this, EventArgs.Empty);
        }
    }
}
