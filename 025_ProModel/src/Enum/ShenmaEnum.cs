namespace Pro.Model.Enum
{
    public partial class ShenmaEnum
    {
        /// <summary>
        /// Local state of a plan that the editor sets on its tree node.
        /// </summary>
        public enum EPlanState
        {
            Pause,
            Delete
        }

        /// <summary>
        /// Local state of a group that the editor sets on its tree node.
        /// </summary>
        public enum EGroupState
        {
            Pause,
            Delete
        }
    }
}
