/*
 * Chooses whether the data grid allows single or multiple selection; Single is 0.
 */
using System;

namespace Pro.BidShenma.Client.Controls.DataGridView
{
    public enum DataGridSelectionType
    {
        Single = 0,//单选
        Multiple = 1//多选
    }
}
