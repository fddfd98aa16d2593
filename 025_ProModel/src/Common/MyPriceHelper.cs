using System;
using System.Collections.Generic;

namespace Pro.Model.Common
{
    /// <summary>
    /// How a price edit changes the prices: set them to a value, raise or lower them by a value
    /// or by a percentage; the result is rounded to cents and kept within Min and Max.
    /// </summary>
    public class MyPriceHelper
    {
        public enum PriceOperate
        {
            Set,
            Add,
            Subtract,
            AddPercent,
            SubtractPercent
        }

        public MyPriceHelper()
        {
            Operate = PriceOperate.Set;
            Min = 0.01;
            Max = 999.99;
        }

        public PriceOperate Operate { get; set; }

        /// <summary>The value (yuan) or percentage (e.g. 10 for 10%).</summary>
        public double Value { get; set; }

        public double Min { get; set; }

        public double Max { get; set; }

        /// <summary>The new price for a row whose price is before.</summary>
        public double Apply(double before)
        {
            double after;
            switch (Operate)
            {
                case PriceOperate.Add: after = before + Value; break;
                case PriceOperate.Subtract: after = before - Value; break;
                case PriceOperate.AddPercent: after = before * (1 + Value / 100); break;
                case PriceOperate.SubtractPercent: after = before * (1 - Value / 100); break;
                default: after = Value; break;
            }
            after = Math.Round(after, 2, MidpointRounding.AwayFromZero);
            if (after < Min) after = Min;
            if (after > Max) after = Max;
            return after;
        }
    }

    /// <summary>
    /// A paste of copied rows into a plan or group: the copy (CopyEditorInfo), the row copied
    /// (Source), the row made (Target) and anything the job hands on (Tag).
    /// </summary>
    public class PasteHelper<T>
    {
        public CopyEditor CopyEditorInfo { get; set; }
        public T Source { get; set; }
        public T Target { get; set; }
        public object Tag { get; set; }
    }
}
