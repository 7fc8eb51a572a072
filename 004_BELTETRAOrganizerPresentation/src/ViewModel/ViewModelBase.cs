/*
 * Base wrapper that ties a view model to one model object and passes equality and hashing through
 * to that model.
 */
namespace BELTETRA.Organizer.Presentation.ViewModel
{
    public class ViewModelBase<TModel>
    {
        #region Constructors and Destructors

        public ViewModelBase(TModel model)
        {
            this.Model = model;
        }

        #endregion

        #region Public Properties

        public TModel Model { get; protected set; }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            // The exact runtime types must match, so a subclass never equals a base instance
            // wrapping the same model.
            if (obj == null || !Equals(this.GetType(), obj.GetType()))
            {
                return false;
            }

            // Model must be non-null, since both Equals and GetHashCode call into it.
            return this.Model.Equals(((ViewModelBase<TModel>)obj).Model);
        }

        public override int GetHashCode()
        {
            return this.Model.GetHashCode();
        }

        #endregion
    }
}
