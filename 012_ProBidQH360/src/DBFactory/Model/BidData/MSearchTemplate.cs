/*
 * Model for a saved search template: an identifier, a name and a list of condition entries. The
 * UUID and TemplateName setters raise PropertyChanged, but the Conditions setter does not.
 * InitTemplate makes sure the list exists and adds a blank condition. GenUuid assigns a fresh
 * identifier from MyTools.NewGuid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.DBFactory.Model.BidData
{
    /// <summary>
    /// 搜索模板
    /// </summary>
    public class MSearchTemplate : INotifyPropertyChanged
    {
        private string _UUID;
        private string _TemplateName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<MSearchTemplateCondition> _Conditions;

        /// <summary>
        /// 记录唯一标识
        /// </summary>
        public string UUID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _UUID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _UUID = value;
                // The event is raised after the field is stored, so a handler that reads UUID sees
                // the new value.
                NotifyPropertyChanged(nameof(UUID));
            }
        }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TemplateName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _TemplateName = value;
                NotifyPropertyChanged(nameof(TemplateName));
            }
        }

        /// <summary>
        /// 查询条件
        /// </summary>
        public List<MSearchTemplateCondition> Conditions
        {
            // Replacing this list, or adding to and removing from it, raises no PropertyChanged;
            // only UUID and TemplateName notify listeners.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _Conditions;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _Conditions = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenUuid()
        {
            // This writes the backing field directly rather than going through the UUID setter, so
            // no PropertyChanged is raised here.
            _UUID = Pro.Common.MyTools.NewGuid();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitTemplate()
        {
            // The list is created only when it is null, and each call appends one more default
            // condition, so calling this twice leaves two blank entries.
            if (Conditions == null) Conditions = new List<MSearchTemplateCondition>();
            Conditions.Add(new MSearchTemplateCondition());
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 引发通知属性改变 事件
        /// </summary>
        /// <param name="info"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(String info)
        {
            // When nothing has subscribed, the event is null and no notification is sent.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

    }
}
