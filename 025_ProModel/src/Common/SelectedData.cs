using System.Collections.Generic;

namespace Pro.Model
{
    /// <summary>
    /// The rows a command works on, named by their uuids.
    /// </summary>
    public class SelectedData
    {
        public List<string> Uuids { get; set; }

        /// <summary>
        /// How many rows are selected (0 when Uuids is unset).
        /// </summary>
        public int Count
        {
            get { return Uuids == null ? 0 : Uuids.Count; }
        }

        /// <summary>
        /// Empties the uuid list in place, so every holder of this instance sees no rows.
        /// </summary>
        public void Clear()
        {
            if (Uuids != null)
            {
                Uuids.Clear();
            }
        }

        /// <summary>
        /// Takes a copy of the other selection's uuids.
        /// </summary>
        public void Cpoy(SelectedData other)
        {
            Uuids = other == null || other.Uuids == null ? new List<string>() : new List<string>(other.Uuids);
        }
    }
}
