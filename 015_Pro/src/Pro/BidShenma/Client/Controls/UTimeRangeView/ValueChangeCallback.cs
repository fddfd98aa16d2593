/*
 * Event-style callback signature taking a sender and EventArgs, for value changes.
 */
using System;

namespace Pro.BidShenma.Client.Controls.UTimeRangeView
{
    public delegate void ValueChangeCallback(object sender, EventArgs e);

}
