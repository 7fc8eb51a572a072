/*
 * Single-method contract that receives a list of items through SetEnabled.
 */
using System.Collections.Generic;

namespace BELTETRA.Organizer.Presentation.ViewAction
{
    public interface IActionStateHandler<TItem>
    {
        void SetEnabled(IList<TItem> items);
    }
}
