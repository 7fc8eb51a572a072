/*
 * Factory for the two view modes; every property read builds a new instance, so two reads are not
 * reference-equal.
 */
namespace BELTETRA.Organizer.Presentation
{
    public class ViewMode
    {
        #region Public Properties

        public static IViewMode Add
        {
            get
            {
                return new AddViewMode();
            }
        }

        public static IViewMode Edit
        {
            get
            {
                return new EditViewMode();
            }
        }

        #endregion
    }
}
