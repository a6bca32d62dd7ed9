/*
 * Runs registered cleanup handlers when the application domain unloads or the process exits. A
 * single instance, created by the static constructor, subscribes its SingletonDomainUnload method
 * to both events. AddHandler pushes handlers onto the instance itself, which is a Stack, and the
 * unload method calls them all under the same lock. Because a Stack enumerates from the top,
 * handlers run in reverse order of registration.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace ModuleSupport
{
    internal class ModuleUninitializer : System.Collections.Stack
    {
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockWasTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // The ref flag records whether the lock was really taken, so the finally block
                // releases it only in that case.
                Monitor.Enter(@lock, ref lockWasTaken);
                // Prepares the handler's method ahead of time, so calling it during unload needs
                // no further compilation.
                RuntimeHelpers.PrepareDelegate(handler);
                base.Push(handler);
            }
            finally
            {
                if (lockWasTaken)
                Monitor.Exit(@lock);
            }
        }
        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }
        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler;
            handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
        [PrePrepareMethod, SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            System.Collections.IEnumerator enumerator;
            bool lockWasTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockWasTaken);
                enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        EventHandler handler = ((EventHandler)enumerator.Current);
                        // Handlers run while the lock is held, and the stack is not emptied, so if
                        // both events are raised each handler runs once per event.
                        handler(source, arguments);
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            finally
            {
                if (lockWasTaken)
                Monitor.Exit(@lock);
            }
        }
    }
}
