namespace BELTETRA.Organizer.Core.Threading
{
    using System;
    
    /// <summary>
    /// 	Implement the IWorkItem by dispating the DoWork call directly to an action.
    /// </summary>
    public class ActionWorkItem : IWorkItem
    {
        private Action action;
        
        public ActionWorkItem(Action action)
        {
            this.action = action;
        }
        
        public void DoWork()
        {
            // Runs the action on the caller's thread, once per call; exceptions reach the caller.
            action();
        }
    }
}
