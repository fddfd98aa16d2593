/*
 * Snapshots the creative's editable columns and makes the class observable for data binding.
 * UpdateBackup copies each current value into its matching Backup member and, for most columns,
 * resets that column's change state to UnChanged, so later values can be compared against this
 * snapshot. The PropertyChanged event keeps all subscribers in one delegate field. The add and
 * remove accessors update that field without locks. NotifyPropertyChanged reads the same field to
 * raise the event for a given property name.
 */
using Pro.Common;
using Pro.Model.Enum;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// 万象轻享
    /// </summary>
    public partial class MAdvancedGolden : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 操作备份
        /// </summary>
        public void UpdateBackup()
        {
            // Each pair copies the live value into its Backup member and then sets the column's
            // state to UnChanged, whatever state it held before the call.
            PauseBackup = Pause;
            PauseTag = ShenmaEnum.ColumnState.UnChanged;

            // Tag and RepeatTag are copied to their backups, but no column state is reset for them
            // here.
            TagBackup = Tag;
            RepeatTagBackup = RepeatTag;

            TitleBackup = Title;
            TitleTag = ShenmaEnum.ColumnState.UnChanged;

            DescriptionBackup = Description;
            DescriptionTag = ShenmaEnum.ColumnState.UnChanged;

            ImgBackup = Img;
            ImgTag = ShenmaEnum.ColumnState.UnChanged;

            ImgUrlBackup = ImgUrl;
            ImgUrlTag = ShenmaEnum.ColumnState.UnChanged;

            DisplayUrlBackup = DisplayUrl;
            DisplayUrlTag = ShenmaEnum.ColumnState.UnChanged;

            DestinationUrlBackup = DestinationUrl;
            DestinationUrlTag = ShenmaEnum.ColumnState.UnChanged;

            Label1Backup = Label1;
            Label1Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription11Backup = Subdescription11;
            Subdescription11Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl11Backup = SubdestinationUrl11;
            SubdestinationUrl11Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription12Backup = Subdescription12;
            Subdescription12Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl12Backup = SubdestinationUrl12;
            SubdestinationUrl12Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription13Backup = Subdescription13;
            Subdescription13Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl13Backup = SubdestinationUrl13;
            SubdestinationUrl13Tag = ShenmaEnum.ColumnState.UnChanged;

            Label2Backup = Label2;
            Label2Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription21Backup = Subdescription21;
            Subdescription21Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl21Backup = SubdestinationUrl21;
            SubdestinationUrl21Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription22Backup = Subdescription22;
            Subdescription22Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl22Backup = SubdestinationUrl22;
            SubdestinationUrl22Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription23Backup = Subdescription23;
            Subdescription23Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl23Backup = SubdestinationUrl23;
            SubdestinationUrl23Tag = ShenmaEnum.ColumnState.UnChanged;

            Label3Backup = Label3;
            Label3Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription31Backup = Subdescription31;
            Subdescription31Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl31Backup = SubdestinationUrl31;
            SubdestinationUrl31Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription32Backup = Subdescription32;
            Subdescription32Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl32Backup = SubdestinationUrl32;
            SubdestinationUrl32Tag = ShenmaEnum.ColumnState.UnChanged;

            Subdescription33Backup = Subdescription33;
            Subdescription33Tag = ShenmaEnum.ColumnState.UnChanged;

            SubdestinationUrl33Backup = SubdestinationUrl33;
            SubdestinationUrl33Tag = ShenmaEnum.ColumnState.UnChanged;

            // The phone number and the two download addresses follow the same copy-then-reset
            // pattern as the text and link columns above.
            PhoneNumberBackup = PhoneNumber;
            PhoneNumberTag = ShenmaEnum.ColumnState.UnChanged;

            AndroidDownloadAddrBackup = AndroidDownloadAddr;
            AndroidDownloadAddrTag = ShenmaEnum.ColumnState.UnChanged;

            IosDownloadAddrBackup = IosDownloadAddr;
            IosDownloadAddrTag = ShenmaEnum.ColumnState.UnChanged;
        }

        /// <summary>
        /// Backing delegate for PropertyChanged. It is null while nobody is subscribed, and the
        /// accessors below only ever replace it as a whole, since delegates are immutable.
        /// </summary>
        private PropertyChangedEventHandler _V_PropertyChanged;
        /// <summary>  
        /// 状态属性发生变化时被调用(引发事件)  
        /// </summary>  
        #region INotifyPropertyChanged成员
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe: build a combined delegate from the value last read, then
            // publish it with CompareExchange only if the field still holds that value. If another
            // thread changed the field in between, the loop retries with the newer delegate, so no
            // concurrent subscription is lost.
            add
            {
                PropertyChangedEventHandler current_V_PropertyChanged = this._V_PropertyChanged;
                PropertyChangedEventHandler original_V_PropertyChanged;
                do
                {
                    original_V_PropertyChanged = current_V_PropertyChanged;
                    PropertyChangedEventHandler handler =
                    (PropertyChangedEventHandler)Delegate.Combine(original_V_PropertyChanged, value);

                    // CompareExchange returns what the field held before the call. Equality with
                    // original means the swap happened and the loop ends; otherwise that returned
                    // value becomes the next starting point.
                    current_V_PropertyChanged = Interlocked.CompareExchange(
                    ref _V_PropertyChanged, handler, original_V_PropertyChanged);
                } while (current_V_PropertyChanged != original_V_PropertyChanged);

            }
            // Mirrors add but uses Delegate.Remove. Removing a handler that is not subscribed
            // leaves the list as it was, and removing the last handler sets the field back to
            // null.
            remove
            {
                PropertyChangedEventHandler current_V_PropertyChanged = this._V_PropertyChanged;
                PropertyChangedEventHandler original_V_PropertyChanged;

                do
                {
                    original_V_PropertyChanged = current_V_PropertyChanged;
                    PropertyChangedEventHandler handler =
                    (PropertyChangedEventHandler)Delegate.Remove(original_V_PropertyChanged, value);

                    current_V_PropertyChanged = Interlocked.CompareExchange(
                    ref _V_PropertyChanged, handler, original_V_PropertyChanged);
                } while (current_V_PropertyChanged != original_V_PropertyChanged);


            }
        }
        #endregion
        /// <summary>  
        /// 状态属性发生变化时被调用(引发事件)  
        /// </summary>  
        /// <param name="info">属性名</param>  
        public void NotifyPropertyChanged(string info)
        {
            // With no subscribers the call does nothing. Otherwise every subscribed handler
            // receives this object as sender and info as the property name, which bindings use to
            // pick the property to refresh.
            if (_V_PropertyChanged != null)
            {
                _V_PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

    }
}
