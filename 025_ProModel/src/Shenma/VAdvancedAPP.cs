namespace Pro.Model.Shenma
{
    /// <summary>
    /// Grid row of a advancedapp: the stored row plus its selection and display values.
    /// </summary>
    public partial class VAdvancedAPP : MAdvancedAPP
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
