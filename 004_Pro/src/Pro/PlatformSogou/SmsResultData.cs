/*
 * Holds a result as three values, a string status and untyped data and message, each read and
 * written through a property over its own field with no checks or conversion. Serializable lets
 * runtime serializers copy these fields.
 */
namespace Pro.PlatformSogou
{
    using System;
    using System.Runtime.CompilerServices;

    [Serializable]
    public class SmsResultData
    {
        /// <summary>
        /// Typed object, so any value, null included, is kept as given and readers must cast it
        /// back.
        /// </summary>
        private object dataValue;
        private string statusValue;
        private object msgValue;

        public object data
        {
            // NoInlining keeps every accessor a real call that the JIT never inlines.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dataValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.dataValue = value;
            }
        }

        public string status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.statusValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.statusValue = value;
            }
        }

        public object msg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.msgValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.msgValue = value;
            }
        }
    }
}
