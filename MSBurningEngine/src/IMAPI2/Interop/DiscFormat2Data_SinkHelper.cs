using System.Runtime.InteropServices;
using System;

namespace IMAPI2.Interop
{
    /// <summary>
    /// Sink advised on the data writer's connection point; it passes each Update on to the one
    /// managed handler it was made for.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class DiscFormat2Data_SinkHelper : DDiscFormat2DataEvents
    {
        public int Cookie;
        public DiscFormat2Data_EventsHandler UpdateDelegate;

        internal DiscFormat2Data_SinkHelper(DiscFormat2Data_EventsHandler eventHandler)
        {
            Cookie = 0;
            UpdateDelegate = eventHandler;
        }

        public void Update(object sender, object args)
        {
            if (UpdateDelegate != null)
            {
                UpdateDelegate(sender, args);
            }
        }
    }
}
