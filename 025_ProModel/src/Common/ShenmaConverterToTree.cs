using Pro.Model.Enum;

namespace Pro.Model.Common
{
    /// <summary>
    /// Tree marks of the Shenma rows' local states.
    /// </summary>
    public static class ShenmaConverterToTree
    {
        /// <summary>
        /// The tree state of a row's tag: a cut row counts as added at its new place and deleted
        /// at its old one; a tag the tree has no mark for shows as none.
        /// </summary>
        public static TreeEnum.StateType OnlineTypeConverterToTree(ShenmaEnum.OnlineType type)
        {
            switch (type)
            {
                case ShenmaEnum.OnlineType.Add:
                case ShenmaEnum.OnlineType.CutAdd:
                    return TreeEnum.StateType.Add;
                case ShenmaEnum.OnlineType.Update:
                    return TreeEnum.StateType.Update;
                case ShenmaEnum.OnlineType.Delete:
                case ShenmaEnum.OnlineType.CutDelete:
                    return TreeEnum.StateType.Delete;
                case ShenmaEnum.OnlineType.Conflict:
                    return TreeEnum.StateType.Conflict;
                case ShenmaEnum.OnlineType.Default:
                    return TreeEnum.StateType.Default;
                default:
                    return TreeEnum.StateType.None;
            }
        }
    }
}
