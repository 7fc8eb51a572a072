/*
 * Supplies the current local time for IEnvironment from DateTime.Now.
 */
using System;

using BELTETRA.Core;

namespace BELTETRA.Organizer.Core {
    public class BELTETRAEnvironment : IEnvironment {
        public DateTime Now {
            get { return DateTime.Now; }
        }
    }
}
