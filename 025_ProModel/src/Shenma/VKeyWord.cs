namespace Pro.Model.Shenma
{
    /// <summary>
    /// Grid row of a keyword: the stored row plus its selection and display values.
    /// </summary>
    public partial class VKeyWord : MKeyWord
    {
        private bool _proSelected;

        /// <summary>
        /// Whether the row is ticked in its grid.
        /// </summary>
        public bool ProSelected
        {
            get { return _proSelected; }
            set { _proSelected = value; NotifyPropertyChanged("ProSelected"); }
        }
    }
}
