/*
 * Wires a view's request events to a presenter's handler methods by reflection, and can later
 * detach them. RegisterEvents takes each public event on the view's runtime type whose name starts
 * with Request, skips names given to Ignore, and binds it to a non-public instance method on the
 * presenter whose name starts with View_Request and ends with the event name. Each delegate is
 * stored per event so UnregisterEvents can remove it. Ignore and ValidationMode must be set before
 * RegisterEvents to have effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BELTETRA.Organizer.Presentation
{
    public class ViewEventRegister
    {
        #region Constructors and Destructors

        public ViewEventRegister(IPresenter presenter, IView view)
        {
            this.presenter = presenter;
            this.view = view;

            this.delegates = new Dictionary<EventInfo, Delegate>();
            // Default acts like Strict in RegisterEvents: an unmatched event throws.
            this.ValidationMode = ValidationMode.Default;

            this.ignoredEvents = new List<string>();
        }

        #endregion

        #region Public Properties

        public ValidationMode ValidationMode { get; set; }

        #endregion

        #region Public Methods

        public void Ignore(string eventName)
        {
            ignoredEvents.Add(eventName);
        }

        public void RegisterEvents()
        {
            Type presenterType = presenter.GetType();
            Type viewType = view.GetType();

            IEnumerable<EventInfo> validViewEvents = from e in viewType.GetEvents()
                                                     where e.Name.StartsWith("Request")
                                                     select e;

            // Only non-public instance methods are searched, so a public View_Request handler is
            // never matched; private methods declared in base classes are not returned by
            // reflection.
            IEnumerable<MethodInfo> viewSinkMethods = from m in (presenterType.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
                                                      where m.Name.StartsWith("View_Request")
                                                      select m;

            foreach (EventInfo eventInfo in validViewEvents)
            {
                if (ignoredEvents.Contains(eventInfo.Name))
                {
                    continue;
                }

                // Suffix match: for event RequestEdit, View_RequestEdit matches but
                // View_RequestEditAll does not; if several methods match, as with overloads, the
                // first one returned wins.
                MethodInfo targetMethod = (from m in viewSinkMethods
                                           where m.Name.EndsWith(eventInfo.Name)
                                           select m).FirstOrDefault();

                if (targetMethod == null)
                {
                    if (ValidationMode == ValidationMode.Strict || ValidationMode == ValidationMode.Default)
                    {
                        throw new PresentationException(String.Format("No target method was found for view event '{0}' in view class '{1}'", eventInfo.Name, view.GetType().Name));
                    }

                    continue;
                }

                // CreateDelegate throws if the method's signature does not fit the event's handler
                // type.
                Delegate eventDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType, presenter, targetMethod);
                eventInfo.AddEventHandler(view, eventDelegate);

                // Calling RegisterEvents a second time without UnregisterEvents in between throws
                // here, because the event is already a key.
                this.delegates.Add(eventInfo, eventDelegate);
            }
        }

        public void UnregisterEvents()
        {
            // The map is cleared, so a later RegisterEvents on the same register binds afresh.
            foreach (EventInfo eventInfo in this.delegates.Keys)
            {
                eventInfo.RemoveEventHandler(view, this.delegates[eventInfo]);
            }
            this.delegates.Clear();
        }

        #endregion

        #region Fields

        private IDictionary<EventInfo, Delegate> delegates;
        private IView view;
        private IPresenter presenter;
        private IList<string> ignoredEvents;

        #endregion
    }
}
