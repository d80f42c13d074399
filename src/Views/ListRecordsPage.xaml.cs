using Dominoes_Scoring.Helpers;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListRecordsPage : ContentPage
    {
        private int fkey_local;

        public ListRecordsPage()
        {
            InitializeComponent();
            BindingContext = new TemporaryGameModel();
        }

        private List<TeamGameModel> loadRecords(int fkey)
        {
            List<TeamGameModel> GameList = new List<TeamGameModel>();
            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                // Creating the table first means the query returns empty instead of throwing when
                // no game has been saved yet.
                conn.CreateTable<TeamGameModel>();

                GameList = conn.Table<TeamGameModel>().ToList().
                     Where(ord => ord.FKey == fkey_local).ToList();
                return GameList;
            }
        }



        protected override void OnAppearing()
        {
            base.OnAppearing();

            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                conn.CreateTable<TeamGameModel>();
                // Each game is stored as several rows sharing one FKey. Distinct compares
                // anonymous objects by value, so those rows collapse into one list entry. Rows
                // with FKey 0 belong to no saved game and are hidden.
                var myListlList = (from ord in conn.Table<TeamGameModel>().ToList()
                                   where ord.FKey != 0
                                   select new { FKey = ord.FKey, Subject = ord.Subject, createDate = ord.createDate, ThemName = ord.ThemName, UsName = ord.UsName, ScoreLimit = ord.ScoreLimit, GameType = ord.GameType}).Distinct().ToList();


                RecordsListView.ItemsSource = myListlList;
            }
        }

        protected override bool OnBackButtonPressed()
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                bool answer = await DisplayAlert(AppResources.msgImportant, AppResources.msgDoYouExit, AppResources.msgYes, AppResources.msgNo);

                if (answer == true)
                {
                    Process.GetCurrentProcess().CloseMainWindow();
                }
            });

            // Returning true cancels the default back navigation. The page closes only if the user
            // confirms in the alert.
            return true;


        }

        /// <summary>
        /// The example argument is never read. It only lets the compiler infer T as an anonymous
        /// type that cannot be named.
        /// </summary>
        public static T CastByExample<T>(Object input, T example)
        {
            return (T)input;
        }

        /// <summary>
        /// The row's anonymous type has the same property names, types and order as the one built
        /// in OnAppearing and SearchBar_TextChanged. The compiler shares one type for all three, so
        /// this cast succeeds. Changing any of the three shapes makes the cast throw.
        /// </summary>
        private void RecordsListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var CompareList = e.SelectedItem;

            var myCompareListlList = CastByExample(
             CompareList,
              new { FKey = 0, Subject = "", createDate = "", ThemName = "", UsName = "", ScoreLimit = 0, GameType = "" });


            // Clearing SelectedItem below raises ItemSelected again with null. This check ignores
            // that second call.
            if (CompareList != null)
            {
                App.fkey_global = myCompareListlList.FKey;
                App.Subject_global = myCompareListlList.Subject;
                App.score_global = myCompareListlList.ScoreLimit;
                App.UsName_global = myCompareListlList.UsName;
                App.ThemName_global = myCompareListlList.ThemName;
                App.GameType_global = myCompareListlList.GameType;

                fkey_local = App.fkey_global;

                if (fkey_local != 0)
                {
                   List<TeamGameModel> myList = loadRecords(fkey_local);
                   Navigation.PushAsync(new BoardViewEdit(myList));



                    ((ListView)sender).SelectedItem = null;
                }
            }
        }


        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            List<TeamGameModel> myList = new List<TeamGameModel>();

            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                conn.CreateTable<TeamGameModel>();
                var myList2 = (from ord in conn.Table<TeamGameModel>().ToList()
                               where ord.FKey != 0
                               select new { FKey = ord.FKey, Subject = ord.Subject, createDate = ord.createDate, ThemName = ord.ThemName, UsName = ord.UsName, ScoreLimit = ord.ScoreLimit, GameType = ord.GameType}).Distinct().ToList();
                
                // An empty search restores the full list. Otherwise the match is a
                // case-insensitive substring test on Subject.
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    RecordsListView.ItemsSource = myList2;
                }

                else
                {
                    RecordsListView.ItemsSource = myList2.Where(x => x.Subject.ToLower().Contains(e.NewTextValue.ToLower()));
                }

            }
        }
    }
}
