/*
 * Callback with the same sender and EventArgs parameters as EventHandler.
 */
using System;

namespace Pro.BidQH360.Client.Controls.UTimeRangeView
{
    public delegate void ValueChangeCallback(object sender, EventArgs e);
}
