using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;

namespace ModuleSupport
{
    /// <summary>
    /// The exception that is thrown when an error occurs loading a C++ module.
    /// </summary>
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        /// <summary>
        /// An error message indicating that the nested exception occured.
        /// </summary>
        public const String Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        /// <summary>
        /// Deserializes a <see cref="ModuleLoadException"/>.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that holds the serialized object data of the exception being thrown.</param>
        /// <param name="context">A <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleLoadException"/> class with the specified message and the exception which initially caused the failure to load the C++ module.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public ModuleLoadException(String message, Exception innerException) : base(message, innerException) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleLoadException"/> class with the specified message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public ModuleLoadException(String message) : base(message) {}
    }


    /// <summary>
    /// Raised when handling a module-load failure itself throws; it keeps both the primary and the
    /// nested exception.
    /// </summary>
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// The string used to format this instance of <see cref="ModuleLoadExceptionHandlerException" /> into a string.
        /// </summary>
        private const String formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        /// <summary>
        /// The exception that is the cause of the initial exception.
        /// </summary>
        private Exception nestedException;

        /// <summary>
        /// Deserializes a <see cref="ModuleLoadExceptionHandlerException"/>.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that holds the serialized object data of the exception being thrown.</param>
        /// <param name="context">A <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Restores the nested exception saved by GetObjectData under the same key; renaming
            // the key breaks deserialization.
            this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleLoadException" /> class with the specified message, the exception which initially caused the failure to load the C++ module and the exception that caused the initial exception.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        /// <param name="nestedException">The exception that is the cause of the initial exception.</param>
        public ModuleLoadExceptionHandlerException(String message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Exception" /> instance that is the cause of the initial exception.
        /// </summary>
        /// <value>The <see cref="System.Exception" /> instance that is the cause of the initial exception.</value>
        public Exception NestedException
        {
            get { return this.nestedException; }
            set { this.nestedException = value; }
        }

        /// <summary>
        /// Creates and returns a string representation of the current exception.
        /// </summary>
        /// <returns>A string representation of the current exception.</returns>
        public override string ToString()
        {
            // Missing exceptions are printed as empty sections so the format always has its four
            // arguments.
            string inner = (this.InnerException != null) ? this.InnerException.ToString() : String.Empty;
            string nested = (this.NestedException != null) ? this.NestedException.ToString() : String.Empty;

            return String.Format(ModuleLoadExceptionHandlerException.formatString, this.GetType(), this.Message != null ? this.Message : String.Empty, inner != null ? inner : String.Empty, nested != null ? nested : String.Empty);
        }

        #region ISerializable Members
        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo" /> with information about the exception
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Must use the same "NestedException" key that the deserializing constructor reads.
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
        }
        #endregion
    }

    #region Module uninitalizer stub
    /// <summary>
    /// A stub class for a module uninitalizer which can be registered to dispose of initial resources
    /// used by this module that cannot wait for GC.
    /// </summary>
    internal class ModuleUninitializer : global::System.Collections.Stack
    {
        /// <summary>
        /// A single static lock is shared by registration and dispatch, so a handler cannot be
        /// added while unload handlers run.
        /// </summary>
        private static object @lock = new object();
        /// <summary>
        /// The singelton instance of <see cref="ModuleUninitializer" />, intialized in the static ctor.
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        /// <summary>
        /// Adds a <see cref="EventHandler" /> in a thread safe manner.
        /// </summary>
        /// <param name="handler">The event handler to be added.</param>
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // The constrained region ensures the finally block releases the lock even under
            // asynchronous exceptions.
            global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();

            bool lockTaken = false;
            try
            {
                // Prepare the handler so that all referenced methods are guaranteed to be JITted
                global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
                // Preparing the delegate now means unload does not need to JIT it later.
                global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
                // The stack makes handlers run in the reverse order of registration.
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(ModuleUninitializer.@lock);
            }
        }

        /// <summary>
        /// Initializes the static state of the <see cref="ModuleUninitializer" /> class.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer() { }

        /// <summary>
        /// Prevents a default instance of the <see cref="ModuleUninitializer" /> class from being created.
        /// Hooks up the AppDomain's DomainUnload event to a handler which dispatches a singleton instance of this class.
        /// </summary>
        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // One handler covers both domain unload and process exit, so handlers can run at
            // either event.
            EventHandler uninit = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += uninit;
            AppDomain.CurrentDomain.ProcessExit += uninit;
        }

        [SecurityCritical, PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                // The lock is held for the whole dispatch; a handler that calls AddHandler on
                // another thread will wait until dispatch ends.
                Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
                //Stacks enumerate in LIFO
                global::System.Collections.IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext()) ((EventHandler)enumerator.Current)(source, arguments);
                }
                finally
                {
                    // Stack enumerators might not be disposable, so the cast is checked first.
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(ModuleUninitializer.@lock);
            }
        }
    }
    #endregion
}
