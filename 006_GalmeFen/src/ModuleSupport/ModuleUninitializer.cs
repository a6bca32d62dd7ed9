using System;
using System.Collections;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Threading;

// This code runs registered cleanup handlers when the AppDomain is unloaded or the process exits. It works by
// listening to DomainUnload and ProcessExit events and keeping a Stack of all registered handlers. Most
// of this code is designed to make sure the handlers are properly prepared in case the appdomain is unloaded
// unexpectedly.

namespace ModuleSupport
{
    /// <summary>
    /// Handlers live on the base Stack, so enumeration runs them last-registered first, undoing
    /// setup in reverse order.
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        private static object s_lock = new object (); // Guards access to the handler stack.
        /// <summary>
        /// Built when the class loads, so the unload and exit events are hooked before any handler
        /// is added.
        /// </summary>
        static internal ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer (); // Initialized on class load.


        [SecuritySafeCritical]
        internal void AddHandler (EventHandler handler)
        {
            // Set by Monitor.Enter only once the lock is held, so the finally block never exits a
            // lock it does not own.
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions ();
            try {
                RuntimeHelpers.PrepareConstrainedRegions ();
                Monitor.Enter (s_lock, ref lockTaken);

                // Make sure the delegate is fully prepared in case the appdomain
                // gets unloaded unexpectedly.
                RuntimeHelpers.PrepareDelegate (handler);

                // Add the action to our stack.
                Push (handler);
            } finally {
                if (lockTaken) {
                    Monitor.Exit (s_lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer () { }

        [SecuritySafeCritical]
        private ModuleUninitializer ()
        {
            // Hook up an event handler to listen for domain unload and process exit.
            EventHandler handler = new EventHandler (SingletonDomainUnload);
            // The same delegate serves both events, so handlers run once per event that fires and
            // must tolerate being called twice.
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload (object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions ();
            try {
                RuntimeHelpers.PrepareConstrainedRegions ();
                Monitor.Enter (s_lock , ref lockTaken);

                // Run every registered handler.
                foreach (EventHandler i in this) {
                    // A throwing handler stops the loop, and the handlers below it never run.
                    i (source , arguments);
                }
            } finally {
                if (lockTaken) {
                    Monitor.Exit (s_lock);
                }
            }
        }
    }
}
