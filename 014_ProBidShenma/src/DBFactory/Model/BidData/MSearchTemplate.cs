/*
 * Holds a named search template: an identifier, a name and a list of conditions. Changes to the
 * identifier and the name are reported through PropertyChanged. The two notifying setters store
 * the new value first and then raise the event, passing a property name fetched from an encoded
 * string table by numeric key. Conditions, GenUuid and InitTemplate change state without raising
 * any event, so bound views only see those changes if they re-read the values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Pro.Common;
using EncodedStrings = Pro.BidShenma.UMsj0t7MbIAnsByue1B;

namespace Pro.BidShenma.DBFactory.Model.BidData
{
    public class MSearchTemplate : INotifyPropertyChanged
    {
        private string uuid;

        public string UUID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.uuid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.uuid = value;
                // The event is raised on every assignment, even when the new value equals the old
                // one.
                this.NotifyPropertyChanged(EncodedStrings.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(68278));
            }
        }

        private string templateName;

        public string TemplateName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.templateName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.templateName = value;
                this.NotifyPropertyChanged(EncodedStrings.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(68290));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<MSearchTemplateCondition> conditions;

        public List<MSearchTemplateCondition> Conditions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.conditions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Replaces the list reference without any notification; the caller's list object
                // itself is stored, not copied.
                this.conditions = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenUuid()
        {
            // Writes the field directly and bypasses the UUID setter, so no PropertyChanged is
            // raised for the new identifier.
            this.uuid = MyTools.NewGuid();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitTemplate()
        {
            // Creates the list on first use. Every call, including later ones, appends one more
            // empty condition, so calling this twice leaves two blank conditions.
            bool flag = this.Conditions == null;
            if (flag)
            {
                this.Conditions = new List<MSearchTemplateCondition>();
            }
            this.Conditions.Add(new MSearchTemplateCondition());
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PropertyChangedEventHandler propertyChangedHandler;

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free subscribe: combine the new handler with a snapshot and publish it with
                // CompareExchange. If another thread changed the handler in between, the loop
                // retries, so concurrent subscriptions are not lost.
                PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChangedHandler;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, comparand);
                }
                while (propertyChangedEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Uses the same retry loop as add but with Delegate.Remove; removing a handler
                // that was never subscribed leaves the chain unchanged.
                PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChangedHandler;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = propertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, comparand);
                }
                while (propertyChangedEventHandler != comparand);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(string info)
        {
            // Reads the handler into a local once, so a concurrent unsubscribe between the null
            // check and the call cannot lead to invoking null.
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MSearchTemplate()
        {
        }
    }
}
