/*
 * Shows saved games from the local SQLite TeamGameModel table as one list entry per game, filters
 * them by subject, and opens the chosen game for editing. OnAppearing and the search handler build
 * the same projection, so rows with equal values in all seven projected fields collapse into one
 * entry. Selecting an entry copies its fields into App's static globals, then loads every row
 * sharing its FKey and passes them to BoardViewEdit.
 */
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

        /// <summary>
        /// The whole table is read into memory before filtering, so every row whose FKey matches is
        /// returned, in table order.
        /// </summary>
        private List<TeamGameModel> loadRecords(int fkey)
        {
            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                // CreateTable creates the table when it does not exist, so a fresh database gives
                // an empty result instead of failing.
                conn.CreateTable<TeamGameModel>();

                return conn.Table<TeamGameModel>().ToList().
                     Where(ord => ord.FKey == fkey).ToList();
            }
        }



        protected override void OnAppearing()
        {
            base.OnAppearing();

            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                conn.CreateTable<TeamGameModel>();
                // Rows with FKey 0 are left out, and Distinct compares anonymous objects by all
                // their property values, so three rows for one game with identical header fields
                // show as one item.
                var savedGames = (from ord in conn.Table<TeamGameModel>().ToList()
                                   where ord.FKey != 0
                                   select new { FKey = ord.FKey, Subject = ord.Subject, createDate = ord.createDate, ThemName = ord.ThemName, UsName = ord.UsName, ScoreLimit = ord.ScoreLimit, GameType = ord.GameType}).Distinct().ToList();


                RecordsListView.ItemsSource = savedGames;
            }
        }

        protected override bool OnBackButtonPressed()
        {

            // Returning true stops the default back navigation at once, while the prompt runs
            // asynchronously and closes the window only on Yes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                bool answer = await DisplayAlert(AppResources.msgImportant, AppResources.msgDoYouExit, AppResources.msgYes, AppResources.msgNo);

                if (answer == true)
                {
                    Process.GetCurrentProcess().CloseMainWindow();
                }
            });

            return true;


        }

        /// <summary>
        /// The example only supplies T; the cast succeeds because anonymous types with the same
        /// property names, types and order in one assembly share a type.
        /// </summary>
        public static T CastByExample<T>(Object input, T example)
        {
            return (T)input;
        }

        private void RecordsListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedItem = e.SelectedItem;

            var selectedGame = CastByExample(
             selectedItem,
              new { FKey = 0, Subject = "", createDate = "", ThemName = "", UsName = "", ScoreLimit = 0, GameType = "" });


            // Clearing the selection below raises this event again with null, which this check
            // ignores.
            if (selectedItem != null)
            {
                App.fkey_global = selectedGame.FKey;
                App.Subject_global = selectedGame.Subject;
                App.score_global = selectedGame.ScoreLimit;
                App.UsName_global = selectedGame.UsName;
                App.ThemName_global = selectedGame.ThemName;
                App.GameType_global = selectedGame.GameType;

                fkey_local = App.fkey_global;

                if (fkey_local != 0)
                {
                   Navigation.PushAsync(new BoardViewEdit(loadRecords(fkey_local)));



                    ((ListView)sender).SelectedItem = null;
                }
            }
        }


        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                conn.CreateTable<TeamGameModel>();
                var savedGames = (from ord in conn.Table<TeamGameModel>().ToList()
                               where ord.FKey != 0
                               select new { FKey = ord.FKey, Subject = ord.Subject, createDate = ord.createDate, ThemName = ord.ThemName, UsName = ord.UsName, ScoreLimit = ord.ScoreLimit, GameType = ord.GameType}).Distinct().ToList();
                
                // A null or empty search shows every game; otherwise matching is case-insensitive
                // on Subject.
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    RecordsListView.ItemsSource = savedGames;
                }

                else
                {
                    RecordsListView.ItemsSource = savedGames.Where(x => x.Subject.ToLower().Contains(e.NewTextValue.ToLower()));
                }

            }
        }
    }
}
