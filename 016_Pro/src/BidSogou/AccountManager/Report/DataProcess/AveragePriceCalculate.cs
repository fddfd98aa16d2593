/*
 * Holds a name, an average price, a count, a minimum adjustment step and a split value as public
 * mutable fields with defaults.
 */
using System;

namespace Pro.BidSogou.AccountManager.Report.DataProcess
{
    class AveragePriceCalculate
    {
        public double MinPrice=0; //每次调价的最小幅度
        public double AveragePrice = 0;
        public string Name = String.Empty;
        public int Count = 0;
        public int Spilt = 1000;
    }
}
