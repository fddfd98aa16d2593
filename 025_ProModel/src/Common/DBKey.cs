namespace Pro.Model
{
    /// <summary>
    /// Names one local database of the desktop program: its Type plus an optional Key (mostly an
    /// account id). Two keys are equal when their names (ToString) are.
    /// </summary>
    public class DBKey
    {
        /// <summary>
        /// The folder under the user's data folder that holds the signed-in user's databases;
        /// empty before sign-in.
        /// </summary>
        public static string UserNameIndex = string.Empty;

        public string Key { get; set; }

        public DBType Type { get; set; }

        public string Tag { get; set; }

        /// <summary>
        /// The Type alone without a Key, else Type + "_" + Key.
        /// </summary>
        public string GetName()
        {
            return string.IsNullOrEmpty(Key) ? Type.ToString() : Type.ToString() + "_" + Key;
        }

        public override string ToString()
        {
            return GetName();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            DBKey other = obj as DBKey;
            return other != null && other.ToString() == ToString();
        }
    }
}
