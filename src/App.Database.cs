/*
 * Sets up the app's local SQLite database. It creates the tables, seeds default rows only when
 * their Id is missing, and empties the team-game working tables. The other methods read
 * DatabaseLocation, which CreateDatabase assigns, so it has to run before them. Each method opens
 * and disposes its own connection, and each repeats CreateTable, so none depends on a table
 * existing beforehand.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Dominoes_Scoring.Views;
using Dominoes_Scoring.Services;
using System;
using Xamarin.Forms.Xaml;
using Dominoes_Scoring.Helpers;
using Dominoes_Scoring.Tables;
using System.Collections.Generic;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using System.Linq;
using SQLite;
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
public enum PlayerAction
{
    Payment,
    Charge
}
public enum TypeAction
{
    Player,
    Team
}
public enum StartGame
{
    Firt,
    Second
}
namespace Dominoes_Scoring
{
    public partial class App : Xamarin.Forms.Application
    {
        string appVersion;
        public static double ScreenWidth { get; set; }
        public static double ScreenHeigth { get; set; }
        public static int NameCount = 0;
        public static bool AdsError = false;
        public static string tempScores = string.Empty;
        public static bool SignaCreated = false;
        /// <summary>
        /// The 110 becomes the ScoreLimit of the seeded DateTemp row in InsterSampleDateTemp,
        /// unless something changes it before that method runs.
        /// </summary>
        public static int score = 110,rt;
        public static StartGame startGame;
        public static bool isClosePopUp = false;
        public const int iDoubleNine = 9;

        /// <summary>
        /// The file path comes from the platform's IFileHelper through DependencyService.
        /// sqlite-net's CreateTable only creates a table that is missing, so calling this on every
        /// start keeps existing rows.
        /// </summary>
        private void CreateDatabase()
        {
            DatabaseLocation = DependencyService.Get<IFileHelper>().GetLocalFilePath("Dominoes_Scoring.db3");
            using (var con = new SQLiteConnection(DatabaseLocation))
            {
                con.CreateTable<Player>();
                con.CreateTable<Date>();
                con.CreateTable<DateTemp>();
                con.CreateTable<PlayerTemp>();
                con.CreateTable<InitGame>();
                con.CreateTable<ScoreTemp>();
                con.CreateTable<TeamGameModel>();
                con.CreateTable<AddTeamGameModel>();
            }
           
        }

        /// <summary>
        /// Seeds one Player row with Id 1, named with the localized add-player text.
        /// </summary>
        private void BasicRowInsertionsPlayers()
        {
            var listPlayers = new List<Player>()
            {
                new Player{ Id=1, Name=AppResources.addPlayer }
            };

            // The second argument makes sqlite-net store DateTime values as ticks. The seeding
            // methods all open their connections this way, so the dates they write are stored in
            // the same form.
            using (SQLiteConnection conn = new SQLiteConnection(DatabaseLocation, true))
            {
                conn.CreateTable<Player>();
                foreach (var item in listPlayers)
                {
                   //Check if our Descr_Id(PlayerName) exists in our table
                    var existing = conn.Table<Player>()
                           .Where(i => i.Id == item.Id)
                           .FirstOrDefault();
                    // The insert happens only when no row has this Id, so repeated starts never
                    // duplicate the row. An existing row also keeps its old name, even after the
                    // app language changes.
                    if (existing == null)
                        conn.Insert(item);
                }
            }
        }
        /// <summary>
        /// Seeds two PlayerTemp rows, with Id 1 and Id 2, using placeholder names and an image file
        /// name; each row is inserted only if its Id is absent.
        /// </summary>
        private void BasicRowInsertionsTemp()
        {
            var listPlayers = new List<PlayerTemp>()
            {
                new PlayerTemp { Id=1, LastName="LastName Us", FirstName="First Name Us",  Image="person.png"},
                new PlayerTemp { Id=2, LastName="LastName Them", FirstName="First Name Them",  Image="person.png"}
            };

            using (SQLiteConnection conn = new SQLiteConnection(DatabaseLocation, true))
            {
                conn.CreateTable<PlayerTemp>();
                foreach (var item in listPlayers)
                {
                    //Check if our Id exists in our table
                    var existing = conn.Table<PlayerTemp>()
                           .Where(i => i.Id == item.Id)
                           .FirstOrDefault();
                    if (existing == null)
                        conn.Insert(item);
                }
            }
        }
        /// <summary>
        /// Seeds DateTemp row Id 1 with today as all three dates and App.score as the limit. An
        /// existing row is left as is, so its dates and limit are not refreshed to today.
        /// </summary>
        private void InsterSampleDateTemp()
        {
            var listDate = new List<DateTemp>()
            {
                new DateTemp{ Id=1, DateCreate=DateTime.Today, DatePlayed=DateTime.Today,
                    ExprDate=DateTime.Today, ScoreLimit=App.score }
            };

            using (SQLiteConnection conn = new SQLiteConnection(DatabaseLocation, true))
            {
                conn.CreateTable<DateTemp>();
                foreach (var item in listDate)
                {
                    //Check if our Id exists in our table
                    var existing = conn.Table<DateTemp>()
                           .Where(i => i.Id == item.Id)
                           .FirstOrDefault();
                    if (existing == null)
                        conn.Insert(item);
                }
            }
        }
        /// <summary>
        /// Deletes every row of the unfinished game one by one; an empty table simply skips the
        /// loop. Saved games are left alone.
        /// </summary>
        private void CleanTeamGame()
        {
            using (SQLiteConnection conn = new SQLiteConnection(DatabaseLocation, true))
            {
                // TeamGameModelTemp is not in CreateDatabase's table list, so this call is what
                // makes the query below work on a new database.
                conn.CreateTable<TeamGameModelTemp>();
                // All rows are loaded into a list first, and then each one is deleted by its
                // primary key.
                var listTeamGame = conn.Table<TeamGameModelTemp>().ToList();
                foreach (TeamGameModelTemp tbl in listTeamGame)
                {
                    conn.Delete(tbl);
                }
            }
        }
        /// <summary>
        /// Empties AddTeamGameModel the same way CleanTeamGame empties its table. An empty table
        /// skips the loop.
        /// </summary>
        private void CleanAddTeamGame()
        {
            using (SQLiteConnection conn = new SQLiteConnection(DatabaseLocation, true))
            {
                conn.CreateTable<AddTeamGameModel>();
                var listTeamGame = conn.Table<AddTeamGameModel>().ToList();
                foreach (AddTeamGameModel tbl in listTeamGame)
                {
                    conn.Delete(tbl);
                }
            }
        }
    }
}
