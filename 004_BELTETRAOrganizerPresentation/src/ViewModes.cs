namespace BELTETRA.Organizer.Presentation
{
    /// <summary>
    /// The view adds a new item.
    /// </summary>
    public class AddViewMode : IViewMode
    {
        public string DescriptiveAction { get { return "Add"; } }

        public string Action { get { return "Add"; } }
    }

    /// <summary>
    /// The view edits an existing item.
    /// </summary>
    public class EditViewMode : IViewMode
    {
        public string DescriptiveAction { get { return "Edit"; } }

        public string Action { get { return "Edit"; } }
    }
}
