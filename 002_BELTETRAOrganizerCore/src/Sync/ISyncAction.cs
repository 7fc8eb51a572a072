using BELTETRA.Organizer.Core.Command;

namespace BELTETRA.Organizer.Core.Sync
{
    /// <summary>
    /// Interface abstracting a specific synchronization action.
    /// </summary>
    public interface ISyncAction
    {
        /// <summary>
        /// The category for this action.
        /// Should be used to filter/group output for display of actions
        /// selected by solver.
        /// </summary>
        string Category { get; }


        /// <summary>
        /// The description of this action.
        /// Should be used for detail output for display of actions
        /// selected by solver.
        /// </summary>
        string Description { get; }


        /// <summary>
        /// The execution result of this action.
        /// 
        /// Should be set to null before execution.
        /// </summary>
        string Result { get; }

        /// <summary>
        /// The numeric sort order of this action.
        /// Should present a complete order even across sync actions
        /// in different categories.
        /// </summary>
        int SortOrder { get; }

        /// <summary>
        /// Wether or not this sync action is a destructive,
        /// like the deletion of items.
        /// </summary>
        bool IsDestructive { get; }


        /// <summary>
        /// Execute this sync action.
        /// </summary>
        void Execute(ICommandContext context);
    }
}
