/*
 * Indexer wrappers around delegates: a class can offer `x[i]` access to a private list through a
 * getter and/or setter it supplies, without exposing the list itself.
 */
using System;

namespace Telvotec.EZLadder.LDVerify
{
    public class IndexedProperty<Index, Return>
    {
        private Func<Index, Return> m_getter = null;
        private Action<Index, Return> m_setter = null;
        /// <summary>
        /// Both delegates are required; a null one throws at construction instead of at first use.
        /// </summary>
        public IndexedProperty(Func<Index, Return> getter, Action<Index, Return> setter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException("getter", "getter is null.");
            }
            if (setter == null)
            {
                throw new ArgumentNullException("setter", "setter is null.");
            }
            this.m_getter = getter;
            this.m_setter = setter;
        }

        /// <summary>
        /// Every read or write goes to the delegates, so range handling is whatever they do.
        /// </summary>
        public Return this[Index index]
        {
            get { return m_getter(index); }
            set { m_setter(index, value); }
        }
    }

    /// <summary>
    /// Read-only variant; it has no set accessor, so assigning through it does not compile.
    /// </summary>
    public class IndexedGetProperty<Index, Return>
    {
        private Func<Index, Return> m_getter = null;
        public IndexedGetProperty(Func<Index, Return> getter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException("getter", "getter is null.");
            }
            this.m_getter = getter;
        }

        public Return this[Index index]
        {
            get { return m_getter(index); }
        }
    }

    /// <summary>
    /// Write-only variant, for values that may be stored but not read back.
    /// </summary>
    public class IndexedSetProperty<Index, Return>
    {
        private Action<Index, Return> m_setter = null;
        public IndexedSetProperty(Action<Index, Return> setter)
        {
            if (setter == null)
            {
                throw new ArgumentNullException("setter", "setter is null.");
            }
            this.m_setter = setter;
        }

        public Return this[Index index]
        {
            set { m_setter(index, value); }
        }
    }
}
