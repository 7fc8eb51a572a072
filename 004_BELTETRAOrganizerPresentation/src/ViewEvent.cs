/*
 * Wraps one generic event with a sender fixed at construction, so code holding the wrapper raises
 * it by passing only the arguments.
 */
using System;

namespace BELTETRA.Organizer.Presentation
{
    public class ViewEvent<TEventArgs> where TEventArgs : EventArgs
    {
        #region Constructors and Destructors

        public ViewEvent(object sender)
        {
            this.sender = sender;
        }

        #endregion

        #region Public Methods

        public void OnEvent(TEventArgs args)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot lead to invoking null.
            EventHandler<TEventArgs> eventHandler = this.Event;

            if (eventHandler != null)
            {
                eventHandler(sender, args);
            }
        }

        #endregion

        #region Public Events

        public event EventHandler<TEventArgs> Event;

        #endregion

        #region Fields

        private object sender;

        #endregion
    }
}
