/*
 * Observable view model for a group of check items shown together. Each setter stores its value
 * and then raises PropertyChanged with the property name through the base class, so bound views
 * refresh. Children starts as an empty collection.
 */
using Pro.Model.General;
using System;
using System.Collections.ObjectModel;

namespace Pro.GallaLor.Model
{
    public class PhysicalGroup
        : GeneralNotifyModel
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            // The name passed must match the property exactly, or bindings will not pick up the
            // change.
            set { _title = value; OnPropertyChanged("Title"); }
        }
        private string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; OnPropertyChanged("Description"); }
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
        private ObservableCollection<PhysicalItem> _children;
        public ObservableCollection<PhysicalItem> Children
        {
            get { return _children; }
            // Replacing the collection raises a notification here; adding or removing items is
            // reported by the ObservableCollection itself.
            set { _children = value; OnPropertyChanged("Children"); }
        }


        private int _score;
        public int Score
        {
            get { return _score; }
            set { _score = value; OnPropertyChanged("Score"); }
        }
        private int _count;
        public int Count
        {
            get { return _count; }
            set { _count = value; OnPropertyChanged("Count"); }
        }
        private bool _Physicaling;
        public bool Physicaling
        {
            get { return _Physicaling; }
            set { _Physicaling = value; OnPropertyChanged("Physicaling"); }
        }

        public PhysicalGroup():base()
        {
            // Created up front, so Children is not null after construction and items can be added
            // at once.
            this._children = new ObservableCollection<PhysicalItem>();
        }
    }
}
