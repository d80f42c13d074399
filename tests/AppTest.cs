using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Dominoes_Scoring;
using Dominoes_Scoring.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the app the way the host does, on a data folder of its own, and answers
    /// the app's alerts: two-button alerts with <see cref="Answer"/>.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "DominoesTests", Guid.NewGuid().ToString("N"));
        protected readonly List<AlertArguments> Alerts = new List<AlertArguments>();
        protected bool Answer = true;
        protected App App;

        protected AppTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataFolder);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, "Xamarin.SendAlert", (page, alert) =>
            {
                Alerts.Add(alert);
                alert.SetResult(Answer);
            });
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, "Xamarin.SendAlert");
            while (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync();
            if (Directory.Exists(dataFolder))
                Directory.Delete(dataFolder, true);
        }

        protected App Start() => App = Host.Program.Start();

        /// <summary>A later launch: a language is stored, so the app opens on the menu.</summary>
        protected App StartOnMenu(string language = "en")
        {
            Xamarin.Essentials.SecureStorage.SetAsync("store_language_domino", language);
            return Start();
        }

        protected Page CurrentPage => ((NavigationPage)App.MainPage).CurrentPage;

        protected PopupPage TopPopup => PopupNavigation.Instance.PopupStack.Last();

        protected string LastAlert => Alerts.Last().Message;

        /// <summary>A named control of a page, as its InitializeComponent assigned it.</summary>
        protected static T Control<T>(object page, string name) =>
            (T)page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);

        protected static void Tap(object page, string name) =>
            ((IButtonController)Control<Element>(page, name)).SendClicked();

        protected static void Type(object page, string name, string text) =>
            Control<InputView>(page, name).Text = text;

        protected SQLiteConnection Database() => new SQLiteConnection(App.DatabaseLocation);

        protected List<T> Rows<T>() where T : new()
        {
            using (var conn = Database())
                return conn.Table<T>().ToList();
        }

        /// <summary>From the menu, opens a new game's board with the given button.</summary>
        protected Page NewGame(string button = "ImgTeamPartner")
        {
            StartOnMenu();
            Tap(CurrentPage, button);
            return CurrentPage;
        }

        /// <summary>Adds a round through the board's Add Points popup.</summary>
        protected void AddPoints(Page board, string them, string us)
        {
            Tap(board, "btnAddScore");
            Type(TopPopup, "etyThem", them);
            Type(TopPopup, "etyUs", us);
            Tap(TopPopup, "btnAddScorePopop");
        }

        protected static void SaveGameRows(SQLiteConnection conn, int fkey, string subject, params int[] themPoints)
        {
            foreach (var points in themPoints)
                conn.Insert(new TeamGameModel { FKey = fkey, Subject = subject, createDate = "1/2/2026", ThemName = "Them", UsName = "Us", ThemValue = points, ScoreLimit = 150, GameType = "Team Game" });
        }
    }
}
