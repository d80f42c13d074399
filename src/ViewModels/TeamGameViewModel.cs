/*
 * Holds a team game screen's state: two list properties, score, name and limit fields, and a
 * command that opens the score-entry popup. Every setter goes through the base SetProperty, so
 * bound views are notified only on real changes. The two constructors fill different lists: the
 * parameterless one creates an empty List, while the other copies the given models into ListTmp
 * and leaves List null.
 */
using Dominoes_Scoring.Models;
using System.Collections.Generic;
using Xamarin.Forms.Internals;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Dominoes_Scoring.Services;
using Rg.Plugins.Popup.Services;
using Plugin.Multilingual;

namespace Dominoes_Scoring.ViewModels
{
    public class TeamGameViewModel : BaseViewModel
    {
        ObservableCollection<TeamGameModelTemp> _list;

        public ObservableCollection<TeamGameModelTemp> List
        {
            get
            {
                return _list;
            }
            set
            {
                this.SetProperty(ref _list, value);
            }
        }

        ObservableCollection<TeamGameModel> _listTmp;

        public ObservableCollection<TeamGameModel> ListTmp
        {
            get
            {
                return _listTmp;
            }
            set
            {
                this.SetProperty(ref _listTmp, value);
            }
        }

        /// <summary>
        /// Assigns the backing field directly, so construction raises no PropertyChanged.
        /// </summary>
        public TeamGameViewModel()
        {
            _list = new ObservableCollection<TeamGameModelTemp>();
        }

        /// <summary>
        /// Copies items in order into a new collection, so adding to or removing from ListTmp
        /// leaves the caller's list alone; a null argument makes the foreach throw.
        /// </summary>
        public TeamGameViewModel(List<TeamGameModel> selectedItem)
        {

            _listTmp = new ObservableCollection<TeamGameModel>();
            foreach(var s in selectedItem) {
                _listTmp.Add(s);
            }
        }

        int _FKey;
        public int FKey
        {
            get
            {
                return _FKey;
            }
            set
            {
                this.SetProperty(ref _FKey, value);
            }
        }

        int _ScoreLimit;
        public int ScoreLimit
        {
            get
            {
                return _ScoreLimit;
            }
            set
            {
                this.SetProperty(ref _ScoreLimit, value);
            }
        }

        int _Id;
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                this.SetProperty(ref _Id, value);
            }
        }

        string _Subject;
        public string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                this.SetProperty(ref _Subject, value);
            }
        }

        /// <summary>
        /// Setting ThemValue from 5 to 7 stores 7 and raises PropertyChanged named ThemValue;
        /// setting 7 again raises nothing.
        /// </summary>
        int _ThemValue;
        public int ThemValue
        {
            get
            {
                return _ThemValue;
            }
            set
            {
                this.SetProperty(ref _ThemValue, value);
            }
        }

        int _UsValue;
        public int UsValue
        {
            get
            {
                return _UsValue;
            }
            set
            {
                this.SetProperty(ref _UsValue, value);
            }
        }

        /// <summary>
        /// Held as text; this class neither parses nor checks it.
        /// </summary>
        string _createdate;
        public string createdate
        {
            get
            {
                return _createdate;
            }
            set
            {
                this.SetProperty(ref _createdate, value);
            }
        }

        string _IsWin;
        public string IsWin
        {
            get
            {
                return _IsWin;
            }
            set
            {
                this.SetProperty(ref _IsWin, value);
            }
        }

        string _ThemName;
        public string ThemName
        {
            get
            {
                return _ThemName;
            }
            set
            {
                this.SetProperty(ref _ThemName, value);
            }
        }

        string _UsName;
        public string UsName
        {
            get
            {
                return _UsName;
            }
            set
            {
                this.SetProperty(ref _UsName, value);
            }
        }

        string _GameType;
        public string GameType
        {
            get
            {
                return _GameType;
            }
            set
            {
                this.SetProperty(ref _GameType, value);
            }
        }

        /// <summary>
        /// Each read builds a new Command, and the lambda reads Id only when executed, so the
        /// current Id is used.
        /// </summary>
        public Command AddScoreCommand { get { return new Command(() => { AddScore_OnClick(Id); }); } }

        /// <summary>
        /// Pushes a fresh AddScoreTeamGamePopop through the popup navigation singleton on every
        /// run.
        /// </summary>
        void AddScore_OnClick(int id)
        { 
            PopupNavigation.Instance.PushAsync(new Views.AddScoreTeamGamePopop());
        }	
    }
}
