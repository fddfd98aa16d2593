/*
 * Observable view model for one check item, holding its title, result text, level, type, check
 * kind and failure count. Each of these raises PropertyChanged when set. The item also carries a
 * bindable optimize command and a delegate slot that maps a DBKey to a PhysicalResult.
 */
using Pro.Model;
using Pro.Model.General;
using System;
using System.Windows.Input;

namespace Pro.GallaLor.Model
{
    public class PhysicalItem:GeneralNotifyModel
    {
        /// <summary>
        /// A public delegate field, not a property: assigning it raises no notification, and it
        /// takes a DBKey and returns a PhysicalResult.
        /// </summary>
        public  Func<DBKey,Pro.GallaLor.Model.PhysicalResult> PhysicalExcuted;
        private DBKey _ItemDBKey;
        public DBKey ItemDBKey
        {
            get { return _ItemDBKey; }
            // Unlike the other properties, this setter raises no PropertyChanged, so bindings do
            // not see a new key.
            set { _ItemDBKey = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; OnPropertyChanged("Title"); }
        }
        private string _result;
        public string Result
        {
            get { return _result; }
            set { _result = value; OnPropertyChanged("Result"); }
        }
        private PhysicalLevel _level;
        public PhysicalLevel Level
        {
            get { return _level; }
            set { _level = value; OnPropertyChanged("Level"); }
        }
        private PhysicalType _type;
        public PhysicalType Type
        {
            get { return _type; }
            set { _type = value; OnPropertyChanged("Type"); }
        }
        private PhysicalEnum _ItemnEum;
        public PhysicalEnum ItemnEum
        {
            get { return _ItemnEum; }
            set { _ItemnEum = value;OnPropertyChanged("ItemnEum"); }
        }

        private int _failureCount;
        public int FailureCount
        {
            get { return _failureCount; }
            set { _failureCount = value; OnPropertyChanged("FailureCount"); }
        }
        private string _OptimizeCommandName;
        public string OptimizeCommandName
        {
            get { return _OptimizeCommandName; }
            set { _OptimizeCommandName = value ; OnPropertyChanged("OptimizeCommandName"); }
        }
        private ICommand _OptimizeCommand;
        public ICommand OptimizeCommand
        {
            get { return _OptimizeCommand; }
            set { _OptimizeCommand = value; OnPropertyChanged("OptimizeCommand"); }
        }
        public PhysicalItem()
            : base()
        {
            // Set in the constructor so every item starts with a non-null OptimizeCommand wired to
            // OptimizeExecuted; assigning another command later replaces it and raises a
            // notification.
            OptimizeCommand = new ExcuteCommand(OptimizeExecuted);
        }     
        #region functions
        private void OptimizeExecuted(object param)
        {
        }
        #endregion
    }
}
