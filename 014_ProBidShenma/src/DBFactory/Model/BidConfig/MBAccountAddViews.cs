/*
 * Keeps account views in an observable list and adds lookup, replacement and removal by account
 * ID. Each ID-based operation builds a throwaway MBAccountAddView that carries only AccountID. It
 * passes that object to the base collection's IndexOf or Remove, and those calls compare items
 * using the element type's equality.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Runtime.CompilerServices;

namespace Pro.BidShenma.DBFactory.Model.BidConfig
{
    public class MBAccountAddViews : ObservableCollection<MBAccountAddView>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(MBAccountAddView[] models)
        {
            // Each item goes through base.Add, so listeners receive one change event per element;
            // a null array throws at the foreach.
            foreach (var m in models)
                base.Add(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(long _accountId)
        {
            base.Remove(new MBAccountAddView
            {
                AccountID = _accountId
            });
        }

        public MBAccountAddView this[long _accountId]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A match requires MBAccountAddView equality to treat items with the same
                // AccountID as equal; under reference equality a freshly built probe never
                // matches. When nothing matches, this returns null instead of throwing.
                int d = base.IndexOf(new MBAccountAddView
                {
                    AccountID = _accountId
                });
                bool flag = d < 0;
                MBAccountAddView result;
                if (flag)
                {
                    result = null;
                }
                else
                {
                    result = base[d];
                }
                return result;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                int d = base.IndexOf(new MBAccountAddView
                {
                    AccountID = _accountId
                });
                // When the ID is not found the assignment is silently ignored; this setter only
                // replaces items and never inserts one.
                bool flag = d >= 0;
                if (flag)
                {
                    base[d] = value;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBAccountAddViews()
        {
        }
    }
}
