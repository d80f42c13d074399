/*
 * Drives the scoring board through its buttons and popups as a user would, then checks its labels,
 * its list and the database. New games start from the menu through NewGame, while saved games are
 * inserted directly as TeamGameModel rows and opened from the history list by OpenSavedGame.
 * Rounds of the game in progress are read back from TeamGameModelTemp and saved games from
 * TeamGameModel. Every alert is answered yes unless a test sets Answer to false before it.
 */
using System.Linq;
using System.Threading.Tasks;
using Dominoes_Scoring;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.ViewModels;
using Dominoes_Scoring.Views;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    public class BoardTests : AppTest
    {
        /// <summary>
        /// Reads a board label by its field name; totals and limits are compared as text, with the
        /// limit shown as "/100" and so on.
        /// </summary>
        static string Text(Page board, string label) => Control<Label>(board, label).Text;

        /// <summary>Stores two saved games, 4 and 5, and opens game 5 from the history.</summary>
        Page OpenSavedGame()
        {
            // The app must be started first: Database() opens the file at App.DatabaseLocation,
            // which only exists once App is set.
            StartOnMenu();
            using (var conn = Database())
            {
                // Game 4 is a second game that EditSavedGameChangesOnlyThatGame expects to stay
                // untouched: Them 99, side Us, limit 150, subject Other.
                SaveGameRows(conn, 4, "Other", 99);
                // Game 5 gets two rounds, Them 10 and 20, so it opens with a Them total of 30 and
                // the limit 150 that SaveGameRows writes.
                SaveGameRows(conn, 5, "Club", 10, 20);
            }
            Tap(CurrentPage, "ImgSaveHistory");
            var list = Control<ListView>(CurrentPage, "RecordsListView");
            // Selecting an item opens that game's board;
            // OpenSavedGameShowsItsRoundsNamesLimitAndTotals expects two rounds there, which
            // matches game 5.
            list.SelectedItem = list.ItemsSource.Cast<object>().Last();
            return CurrentPage;
        }

        [Fact]
        public void OneAndOneGameOpensBoardForMeAndYou()
        {
            var board = NewGame("ImgOneAndOne");

            Assert.IsType<BoardView>(board);
            // A one-and-one game names the sides You and Me, and the limit label shows the default
            // limit of 100.
            Assert.Equal(new[] { "You", "Me", "/100" }, new[] { Text(board, "lblThemName"), Text(board, "lblUsName"), Text(board, "lblScoreThemValue") });
            Assert.Empty(Control<ListView>(board, "RecordsListView").ItemsSource.Cast<object>());
        }

        [Fact]
        public void TeamGameOpensBoardForUsAndThem()
        {
            var board = NewGame();

            Assert.Equal(new[] { "Them", "Us", "/100" }, new[] { Text(board, "lblThemName"), Text(board, "lblUsName"), Text(board, "lblScoreUsValue") });
        }

        [Fact]
        public void AddPointsStoresRoundsAndAddsUpTotals()
        {
            var board = NewGame();
            Tap(board, "btnAddScore");
            Type(TopPopup, "etyThem", "25");
            // The popup pre-fills the other side with "0", so a round needs only one side typed.
            Assert.Equal("0", Control<Entry>(TopPopup, "etyUs").Text);
            Tap(TopPopup, "btnAddScorePopop");
            AddPoints(board, "0", "10");
            AddPoints(board, "5", "0");

            Assert.Equal(3, Control<ListView>(board, "RecordsListView").ItemsSource.Cast<object>().Count());
            // Totals are summed per side over all rounds: Them 25 + 0 + 5 = 30 and Us 0 + 10 + 0 =
            // 10.
            Assert.Equal(new[] { "30", "10" }, new[] { Text(board, "lblTotalThemValue"), Text(board, "lblTotalUsValue") });
            Assert.Equal(new[] { 25, 0, 5 }, Rows<TeamGameModelTemp>().Select(x => x.ThemValue));
        }

        [Fact]
        public void SetLimitShowsItAndTheWinnerImage()
        {
            var board = NewGame();
            Tap(board, "btnSetScore");
            // The limit popup opens showing the current limit, 100 on a new game.
            Assert.Equal("100", Control<Entry>(TopPopup, "etyScoreLimit").Text);
            Type(TopPopup, "etyScoreLimit", "20");
            Tap(TopPopup, "btnAddScorePopop");
            AddPoints(board, "25", "0");

            Assert.Equal(new[] { "/20", "/20" }, new[] { Text(board, "lblScoreThemValue"), Text(board, "lblScoreUsValue") });
            // Them's 25 points pass the limit of 20, so only Them's winner image shows.
            Assert.True(Control<Image>(board, "imgThemWin").IsVisible);
            Assert.False(Control<Image>(board, "imgUsWin").IsVisible);
        }

        [Fact]
        public void RenameSideChangesLabelAndStoredRounds()
        {
            var board = NewGame();
            AddPoints(board, "5", "0");
            // The rename comes after a round exists, so it must also rewrite ThemName in the
            // stored round.
            Tap(board, "btnChangePropertyNameThem");
            Type(TopPopup, "etyName", "Lions");
            Tap(TopPopup, "btnAddNamePopop");

            Assert.Equal("Lions", Text(board, "lblThemName"));
            Assert.Equal("Lions", Rows<TeamGameModelTemp>().Single().ThemName);
        }

        [Fact]
        public void DeleteRoundFromButtonOrTapAfterConfirming()
        {
            var board = NewGame();
            AddPoints(board, "5", "0");
            AddPoints(board, "7", "0");
            AddPoints(board, "9", "0");
            var list = Control<ListView>(board, "RecordsListView");

            var row = (ViewCell)list.TemplatedItems[0];
            // The delete button is the third child of the inner StackLayout, the second child of
            // the Grid that heads the cell's StackLayout.
            var deleteButton = ((StackLayout)((Grid)((StackLayout)row.View).Children[0]).Children[1]).Children[2];
            ((IButtonController)deleteButton).SendClicked();
            // A delete brings two alerts, a question and then a confirmation, so the question is
            // the second to last.
            Assert.Equal("Do you want to delete this round?", Alerts[Alerts.Count - 2].Message);
            Assert.Equal("The round was deleted.", LastAlert);
            // The button removed the 5-point round; tapping row 0 now removes the 7-point one,
            // leaving only 9.
            list.NotifyRowTapped(0, null);

            Assert.Equal(new[] { 9 }, Rows<TeamGameModelTemp>().Select(x => x.ThemValue));
            Assert.Equal("9", Text(board, "lblTotalThemValue"));
        }

        [Fact]
        public async Task SaveGameCopiesRoundsUnderTheNextGameNumber()
        {
            var board = NewGame();
            AddPoints(board, "5", "0");
            AddPoints(board, "0", "8");
            Tap(board, "btnSaveScore");
            Type(TopPopup, "etySubject", "Friday");
            Tap(TopPopup, "btnAddNamePopop");

            var saved = Rows<TeamGameModel>();
            Assert.Equal(2, saved.Count);
            // Every saved round gets the same game number, App.LastNumber, which the next assert
            // also expects to find in secure storage.
            Assert.All(saved, x => Assert.Equal(App.LastNumber, x.FKey));
            Assert.All(saved, x => Assert.Equal("Friday", x.Subject));
            Assert.All(saved, x => Assert.False(string.IsNullOrEmpty(x.createDate)));
            Assert.Equal(App.LastNumber.ToString(), await Xamarin.Essentials.SecureStorage.GetAsync("LastNumer_Token"));
        }

        [Fact]
        public void BackReturnsToMenuAfterConfirming()
        {
            var board = NewGame();
            Tap(board, "btnBack");

            // Answer is true, so confirming the question brings the menu back.
            Assert.Equal("Do you want to go back to the menu?", LastAlert);
            Assert.IsType<MainPage>(CurrentPage);
        }

        [Fact]
        public void OpenSavedGameShowsItsRoundsNamesLimitAndTotals()
        {
            var board = OpenSavedGame();
            Assert.IsType<BoardViewEdit>(board);
            Assert.Equal(2, Control<ListView>(board, "RecordsListView").ItemsSource.Cast<object>().Count());
            // "Them" comes from SaveGameRows, 30 is 10 + 20 and /150 is the stored limit.
            Assert.Equal(new[] { "Them", "30", "/150" }, new[] { Text(board, "lblThemName"), Text(board, "lblTotalThemValue"), Text(board, "lblScoreThemValue") });
        }

        [Fact]
        public void EditSavedGameChangesOnlyThatGame()
        {
            var board = OpenSavedGame();

            // Game 5 now has rounds of 10, 20 and 30.
            AddPoints(board, "30", "0");
            Tap(board, "btnSetScore");
            Type(TopPopup, "etyScoreLimit", "40");
            Tap(TopPopup, "btnAddScorePopop");
            Tap(board, "btnChangePropertyNameUs");
            Type(TopPopup, "etyName", "Lions");
            Tap(TopPopup, "btnAddNamePopop");
            // Row 0 is the 10-point round; deleting it leaves 20 and 30, a Them total of 50.
            Control<ListView>(board, "RecordsListView").NotifyRowTapped(0, null);
            Tap(board, "btnSaveScore");
            Type(TopPopup, "etySubject", "Club night");
            Tap(TopPopup, "btnAddNamePopop");

            // 50 is over the new limit of 40, so Them's winner image must show.
            Assert.Equal(new[] { "Lions", "50", "/40" }, new[] { Text(board, "lblUsName"), Text(board, "lblTotalThemValue"), Text(board, "lblScoreThemValue") });
            Assert.True(Control<Image>(board, "imgThemWin").IsVisible);
            var game = Rows<TeamGameModel>().Where(x => x.FKey == 5).ToList();
            Assert.Equal(new[] { 20, 30 }, game.Select(x => x.ThemValue));
            // The limit, the Us name and the subject are written to each row of game 5.
            Assert.All(game, x => Assert.Equal(("Lions", 40, "Club night"), (x.UsName, x.ScoreLimit, x.Subject)));
            var other = Rows<TeamGameModel>().Single(x => x.FKey == 4);
            Assert.Equal((99, "Us", 150, "Other"), (other.ThemValue, other.UsName, other.ScoreLimit, other.Subject));
        }

        [Fact]
        public void AddScoreCommandOpensAddPointsPopup()
        {
            StartOnMenu();
            // The command runs on a new view model of its own, not on a board.
            new TeamGameViewModel().AddScoreCommand.Execute(null);

            Assert.IsType<AddScoreTeamGamePopop>(TopPopup);
        }

        [Fact]
        public void BadEntriesGiveAlertAndChangeNothing()
        {
            var board = NewGame();
            // Empty entries are refused and the popup stays open, so TopPopup is still the Add
            // Points popup when "ab" is typed.
            AddPoints(board, "", "");
            Assert.Equal("Please enter a valid number.", LastAlert);
            Type(TopPopup, "etyThem", "ab");
            Tap(TopPopup, "btnAddScorePopop");
            Assert.Equal("Please enter a valid number.", LastAlert);
            Tap(TopPopup, "btnCancelScorePopop");
            Assert.Empty(Rows<TeamGameModelTemp>());

            Tap(board, "btnSetScore");
            Type(TopPopup, "etyScoreLimit", "");
            Tap(TopPopup, "btnAddScorePopop");
            Assert.Equal("Please enter a valid number.", LastAlert);
            Tap(TopPopup, "btnCancelScorePopop");
            // After a refused limit and Cancel, the global limit keeps its default of 100.
            Assert.Equal(100, App.score_global);

            Tap(board, "btnChangePropertyNameUs");
            Type(TopPopup, "etyName", "  ");
            Tap(TopPopup, "btnAddNamePopop");
            // A name of only spaces counts as empty.
            Assert.Equal("Please enter a valid name.", LastAlert);
            Tap(TopPopup, "btnCancelNamePopop");
            Assert.Equal("Us", App.UsName_global);

            Tap(board, "btnSaveScore");
            // Saving without typing a subject is refused with the subject alert.
            Tap(TopPopup, "btnAddNamePopop");
            Assert.Equal("Please enter a short subject.", LastAlert);
            Tap(TopPopup, "btnCancelNamePopop");
            Assert.Empty(Rows<TeamGameModel>());
        }

        [Fact]
        public void DeleteAnsweredNoKeepsTheRound()
        {
            var board = NewGame();
            AddPoints(board, "5", "0");
            // The confirmation alert now answers no, so the tap must leave the round and its total
            // of 5 in place.
            Answer = false;
            Control<ListView>(board, "RecordsListView").NotifyRowTapped(0, null);

            Assert.Single(Rows<TeamGameModelTemp>());
            Assert.Equal("5", Text(board, "lblTotalThemValue"));
        }
    }
}
