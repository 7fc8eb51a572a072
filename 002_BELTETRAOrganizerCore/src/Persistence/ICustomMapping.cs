/*
 * A mapping step run on a source and target whose type pair Applies accepts.
 */
using System;

namespace BELTETRA.Organizer.Core.Persistence
{
    public interface ICustomMapping
    {
        bool Applies(Type sourceType, Type targetType);
        void Perform(object source, object target);
    }
}
