// Stand-in for the Farseer Physics library, which can't be had here: only the collision categories
// and the joints' namespace that the scripts name.
using System;

namespace FarseerPhysics.Dynamics {

    [Flags]
    public enum Category {
        None = 0,
        Cat1 = 1,
        All = ~0
    }
}

namespace FarseerPhysics.Dynamics.Joints {
}
