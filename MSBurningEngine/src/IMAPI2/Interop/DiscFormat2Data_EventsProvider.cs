/*
 * Links managed Update handlers to the data writer's COM connection point, which the constructor
 * looks up once. Each added handler gets its own sink helper, advised with a cookie and stored in
 * a hashtable under the delegate. Removing the same delegate finds that cookie and unadvises it.
 * Dispose or the finalizer unadvises whatever is left and releases the connection point.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System;
using System.Collections;

namespace IMAPI2.Interop
{
    /// <summary>
    /// Made by the runtime when a handler is added to DiscFormat2Data_Events.Update on a COM data
    /// writer: it finds the writer's DDiscFormat2DataEvents connection point and advises one sink
    /// per handler.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class DiscFormat2Data_EventsProvider : DiscFormat2Data_Events, IDisposable
    {
        /// <summary>
        /// Keyed by the handler delegate, whose equality lets remove find the helper that add
        /// stored.
        /// </summary>
        private Hashtable m_aEventSinkHelpers = new Hashtable();
        private IConnectionPoint m_ConnectionPoint = null;

        public DiscFormat2Data_EventsProvider(object pointContainer)
        {
            // Every use of the connection point and the table locks this instance, so add, remove
            // and cleanup never interleave.
            lock (this)
            {
                Guid eventsGuid = typeof(DDiscFormat2DataEvents).GUID;
                IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)pointContainer;
                connectionPointContainer.FindConnectionPoint(ref eventsGuid, out m_ConnectionPoint);
            }
        }

        public event DiscFormat2Data_EventsHandler Update
        {
            add
            {
                lock (this)
                {
                    DiscFormat2Data_SinkHelper helper = new DiscFormat2Data_SinkHelper(value);
                    int cookie;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    // The cookie identifies this advise and is the only way to undo it later.
                    helper.Cookie = cookie;
                    m_aEventSinkHelpers.Add(helper.UpdateDelegate, helper);
                }
            }
            remove
            {
                lock (this)
                {
                    DiscFormat2Data_SinkHelper helper = m_aEventSinkHelpers[value] as DiscFormat2Data_SinkHelper;
                    // A delegate that was never added, or was already removed, is ignored.
                    if (helper != null)
                    {
                        m_ConnectionPoint.Unadvise(helper.Cookie);
                        m_aEventSinkHelpers.Remove(helper.UpdateDelegate);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when Dispose was not called, since Dispose suppresses finalization.
        /// </summary>
        ~DiscFormat2Data_EventsProvider()
        {
            Cleanup();
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        private void Cleanup()
        {
            // Unadvises every sink still attached and lets the connection point go.
            lock (this)
            {
                // Null after the first cleanup, so a second Dispose, or the finalizer after one,
                // does nothing.
                if (m_ConnectionPoint == null)
                {
                    return;
                }
                foreach (DiscFormat2Data_SinkHelper helper in m_aEventSinkHelpers.Values)
                {
                    m_ConnectionPoint.Unadvise(helper.Cookie);
                }
                m_aEventSinkHelpers.Clear();
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
            }
        }
    }
}
