/*
 * Holds one account's identity, credentials, state, platform, balance and item counts as a
 * bindable model. Every property setter except AccountPassword stores the value in its backing
 * field and then raises PropertyChanged with that property's name, so bound views refresh. The
 * setters run no checks and raise the event even when the new value equals the old one.
 */
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using System;
using System.ComponentModel;

namespace Pro.DeskTopVip {
    public class UserItemModel : INotifyPropertyChanged {

        #region Definition

        // Private Fields

        string _customerId;
        string _accountId;
        string _accountToken;
        StateType _state;
        PlatformType _platform;
        string _accountName;
        double _balance;
        int _numberPlan;                                     // 推广计划
        int _numberGroup;                                    // 推广组
        int _numberIdea;                                     // 创意
        int _numberKeyword;                                  // 关键词
        int _numberPlanEnabled;
        int _numberGroupEnabled;
        int _numberIdeaEnabled;
        int _numberKeywordEnabled;

        #endregion

        #region Public Attributes

        /// <summary>
        /// An auto-property with no notification, so a view bound to it does not refresh when it is
        /// set after binding.
        /// </summary>
        public string AccountPassword { get; set; }

        public string CustomerId {
            get { return _customerId; }
            set {
                _customerId = value;
                // The literal must match the property name exactly, because listeners match on
                // this string; renaming the property without changing the string silently stops
                // updates for it.
                NotifyPropertyChange("CustomerId");
            }
        }

        public string AccountId {
            get { return _accountId; }
            set {
                _accountId = value;
                NotifyPropertyChange("AccountId");
            }
        }

        public string AccountToken {
            get { return _accountToken; }
            set {
                _accountToken = value;
                NotifyPropertyChange("AccountToken");
            }
        }

        public StateType State {
            get { return _state; }
            set {
                _state = value;
                NotifyPropertyChange("State");
            }
        }

        public PlatformType Platform {
            get { return _platform; }
            set {
                _platform = value;
                NotifyPropertyChange("Platform");
            }
        }

        public string AccountName {
            get { return _accountName; }
            set {
                _accountName = value;
                NotifyPropertyChange("AccountName");
            }
        }

        /// <summary>
        /// Stored and raised as a plain double with no rounding or range check, so negative or
        /// fractional values pass through unchanged.
        /// </summary>
        public double Balance {
            get { return _balance; }
            set {
                _balance = value;
                NotifyPropertyChange("Balance");
            }
        }

        public int NumberPlan {
            get { return _numberPlan; }
            set {
                _numberPlan = value;
                NotifyPropertyChange("NumberPlan");
            }
        }

        public int NumberGroup {
            get { return _numberGroup; }
            set {
                _numberGroup = value;
                NotifyPropertyChange("NumberGroup");
            }
        }

        public int NumberIdea {
            get { return _numberIdea; }
            set {
                _numberIdea = value;
                NotifyPropertyChange("NumberIdea");
            }
        }

        public int NumberKeyword {
            get { return _numberKeyword; }
            set {
                _numberKeyword = value;
                NotifyPropertyChange("NumberKeyword");
            }
        }

        /// <summary>
        /// Each enabled counter is stored apart from its matching total, and nothing here keeps the
        /// two consistent; for example, NumberPlan 3 with NumberPlanEnabled 5 is accepted as given.
        /// </summary>
        public int NumberPlanEnabled {
            get { return _numberPlanEnabled; }
            set {
                _numberPlanEnabled = value;
                NotifyPropertyChange("NumberPlanEnabled");
            }
        }

        public int NumberGroupEnabled {
            get { return _numberGroupEnabled; }
            set {
                _numberGroupEnabled = value;
                NotifyPropertyChange("NumberGroupEnabled");
            }
        }

        public int NumberIdeaEnabled {
            get { return _numberIdeaEnabled; }
            set {
                _numberIdeaEnabled = value;
                NotifyPropertyChange("NumberIdeaEnabled");
            }
        }

        public int NumberKeywordEnabled {
            get { return _numberKeywordEnabled; }
            set {
                _numberKeywordEnabled = value;
                NotifyPropertyChange("NumberKeywordEnabled");
            }
        }

        #endregion

        #region INotifyProperyChanged

        /// <summary>
        /// Stays null until some listener subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChange(String propertyName) {
            // With no subscribers the event is null, so the notification is skipped rather than
            // invoked on null; the sender passed is this instance and the argument carries only
            // the property name.
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
}
