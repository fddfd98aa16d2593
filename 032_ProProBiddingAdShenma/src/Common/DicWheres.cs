/*
 * Builds a lookup, once in the static constructor, from each search column to the SearchSign
 * values allowed for it. The columns fall into three groups by sign set. Status, tag,
 * online-status and match-type columns get a and t only. Name, keyword, title, description and URL
 * columns get a, t, c and i. Budget, price and date columns get a, t, g, e, l and n. Every listed
 * column's set starts with a and t. Columns not added here have no entry, so Value[column] throws
 * KeyNotFoundException for them.
 */
using System.Collections.Generic;

namespace Pro.ProBiddingAd.Shenma.Common
{
    using Model = Pro.Model;
    public static class DicWheres
    {
        /// <summary>
        /// The runtime runs the static constructor before the first access to the class, so Value
        /// is fully populated whenever it is read.
        /// </summary>
        public static Dictionary<MSearchColumns, Model.SearchSign[]> Value = new Dictionary<MSearchColumns, Model.SearchSign[]>();
        static DicWheres()
        {
            // The text set a, t, c, i is repeated for GName, KKeyword, KUrl, ITitle,
            // IDescription1, IDescription2, IVisitUrl and IShowUrl.
            Value[Common.MSearchColumns.PName] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            // Status and tag columns get only a and t.
            Value[Common.MSearchColumns.PStatus] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.PTag] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            // Budget takes the six-sign set that the start date, end date, GPrice and KPrice also
            // use; it adds g, e, l and n to a and t.
            Value[Common.MSearchColumns.PBudget] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.g,
                    Model.SearchSign.e,
                    Model.SearchSign.l,
                    Model.SearchSign.n };
            Value[Common.MSearchColumns.POnlineStatus] = new Model.SearchSign[] { 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.PStartDate] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.g,
                    Model.SearchSign.e,
                    Model.SearchSign.l,
                    Model.SearchSign.n };
            Value[Common.MSearchColumns.PEndDate] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.g,
                    Model.SearchSign.e,
                    Model.SearchSign.l,
                    Model.SearchSign.n };

            // This group repeats the pattern above: the name column gets the text set, the status,
            // tag and online-status columns get a and t, and the price column gets the six-sign
            // set.
            Value[Common.MSearchColumns.GName] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            Value[Common.MSearchColumns.GStatus] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.GTag] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.GPrice] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.g,
                    Model.SearchSign.e,
                    Model.SearchSign.l,
                    Model.SearchSign.n };
            Value[Common.MSearchColumns.GOnlineStatus] = new Model.SearchSign[] { 
                    Model.SearchSign.a,
                    Model.SearchSign.t };

            // Keyword and URL columns get the text set, and KPrice gets the six-sign set.
            Value[Common.MSearchColumns.KKeyword] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            Value[Common.MSearchColumns.KStatus] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.KTag] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.KOnlineStatus] = new Model.SearchSign[] { 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.KPrice] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.g,
                    Model.SearchSign.e,
                    Model.SearchSign.l,
                    Model.SearchSign.n };
            Value[Common.MSearchColumns.KUrl] = new Model.SearchSign[]{
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            // KMathType gets only a and t, like the status columns.
            Value[Common.MSearchColumns.KMathType] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };


            // This group has no column with the six-sign set: each column here gets either the
            // text set a, t, c, i or only a and t.
            Value[Common.MSearchColumns.ITitle] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            Value[Common.MSearchColumns.IStatus] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.ITag] = new Model.SearchSign[]{ 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
            Value[Common.MSearchColumns.IDescription1] = new Model.SearchSign[]{
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            Value[Common.MSearchColumns.IDescription2] = new Model.SearchSign[]{
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            Value[Common.MSearchColumns.IVisitUrl] = new Model.SearchSign[]{
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            Value[Common.MSearchColumns.IShowUrl] = new Model.SearchSign[]{
                    Model.SearchSign.a,
                    Model.SearchSign.t,
                    Model.SearchSign.c,
                    Model.SearchSign.i };
            Value[Common.MSearchColumns.IOnlineStatus] = new Model.SearchSign[] { 
                    Model.SearchSign.a,
                    Model.SearchSign.t };
        }
    }
}
