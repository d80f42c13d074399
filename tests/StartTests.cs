/*
 * Checks how the app starts and what the menu leads to. A first launch seeds the tables and opens
 * the language picker; a later launch reads the stored language and opens the menu. It also checks
 * choosing a language, the saved-game history and its search, the back and close buttons, and the
 * pin glyph converter. Each test has its own data folder, so Start with no language stored is a
 * first launch.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dominoes_Scoring;
using Dominoes_Scoring.Converters;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Tables;
using Dominoes_Scoring.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public async Task FirstStartSeedsTablesAndOpensLanguagePicker()
        {
            Start();

            Assert.IsType<FirstEntranceSettingView>(CurrentPage);
            // A first start seeds one Player row, the two PlayerTemp sides and one DateTemp row.
            Assert.Single(Rows<Player>());
            Assert.Equal(2, Rows<PlayerTemp>().Count);
            Assert.Single(Rows<DateTemp>());
            Assert.Equal(App.LastNumber.ToString(), await SecureStorage.GetAsync("LastNumer_Token"));
        }

        [Fact]
        public void LaterStartOpensMenuInStoredLanguageAndClearsUnfinishedGame()
        {
            // This first start creates the database; the test then stores a round of an unfinished
            // game and saved game 7.
            Start();
            using (var conn = Database())
            {
                conn.Insert(new TeamGameModelTemp { ThemValue = 5 });
                SaveGameRows(conn, 7, "Kept", 10);
            }
            // The next start should read this token back into App.LastNumber.
            SecureStorage.SetAsync("LastNumer_Token", "7");

            StartOnMenu("de");

            Assert.IsType<MainPage>(CurrentPage);
            Assert.Equal("Schließen", Control<Button>(CurrentPage, "btnClose").Text);
            // The default Us name follows the stored language: "Wir" for German.
            Assert.Equal("Wir", App.UsName_global);
            Assert.Equal(7, App.LastNumber);
            // The restart empties the unfinished game's rounds but keeps the saved game.
            Assert.Empty(Rows<TeamGameModelTemp>());
            Assert.Single(Rows<TeamGameModel>());
        }

        [Fact]
        public async Task FirstLaunchLanguagePickStoresItAndSaveOpensMenu()
        {
            Start();
            var page = CurrentPage;
            // Save stays hidden until a language is picked.
            Assert.False(Control<Button>(page, "btnSave").IsVisible);

            // Index 3 is French, as the stored "fr", the flag file and the label text below show.
            Control<Picker>(page, "PickerLanguages").SelectedIndex = 3;

            Assert.Equal("fr", await SecureStorage.GetAsync("store_language_domino"));
            Assert.Equal("fr.png", ((FileImageSource)Control<Image>(page, "imgFlag").Source).File);
            Assert.Equal("Changer de langue", Control<Label>(page, "LabelTranslate").Text);
            Assert.True(Control<Button>(page, "btnSave").IsVisible);
            Tap(page, "btnSave");
            Assert.IsType<MainPage>(CurrentPage);
            Assert.Equal("Fermer", Control<Button>(CurrentPage, "btnClose").Text);
        }

        [Fact]
        public void ChangeLanguageFromMenuTranslatesTextsAndMenuImages()
        {
            StartOnMenu();
            Tap(CurrentPage, "ImgSetting");
            var settings = CurrentPage;
            Assert.IsType<SettingView>(settings);

            // Index 1 is German, and the change takes effect at once, before Save: the label is
            // translated and the Us name is already "Wir".
            Control<Picker>(settings, "PickerLanguages").SelectedIndex = 1;

            Assert.Equal("Sprache ändern", Control<Label>(settings, "LabelTranslate").Text);
            Assert.Equal("Wir", App.UsName_global);
            Tap(settings, "btnSave");
            var menu = CurrentPage;
            Assert.IsType<MainPage>(menu);
            Assert.Equal("Schließen", Control<Button>(menu, "btnClose").Text);
            // The menu images take the language as a suffix, such as Team_de.png.
            Assert.Equal(new[] { "OneOne_de.png", "Team_de.png", "Save_de.png", "Settings_de.png" },
                new[] { "ImgOneAndOne", "ImgTeamPartner", "ImgSaveHistory", "ImgSetting" }
                    .Select(name => ((FileImageSource)Control<ImageButton>(menu, name).Source).File));
        }

        [Fact]
        public void SavedGamesAreListedSearchableAndKeptAfterRestart()
        {
            StartOnMenu();
            using (var conn = Database())
            {
                SaveGameRows(conn, 2, "Friday Club", 10, 20);
                // Three rows make two games, and the history lists one entry for each game.
                SaveGameRows(conn, 3, "Family", 30);
            }

            // The second start checks that saved games are kept.
            StartOnMenu();
            Tap(CurrentPage, "ImgSaveHistory");
            var list = Control<ListView>(CurrentPage, "RecordsListView");
            Assert.Equal(2, list.ItemsSource.Cast<object>().Count());

            ((SearchBar)((StackLayout)NavigationPage.GetTitleView(CurrentPage)).Children[1]).Text = "FRIDAY";
            var found = list.ItemsSource.Cast<object>().Single();
            Assert.Equal("Friday Club", found.GetType().GetProperty("Subject").GetValue(found));
        }

        [Fact]
        public void BackOnHistoryAsksWhetherToExit()
        {
            StartOnMenu();
            Tap(CurrentPage, "ImgSaveHistory");

            // True means the page handled back itself: it asks to exit and stays on the history
            // page, even though the answer is yes.
            Assert.True(CurrentPage.SendBackButtonPressed());
            Assert.Equal("Do you want to exit?", LastAlert);
            Assert.IsType<ListRecordsPage>(CurrentPage);
        }

        [Fact]
        public void CloseAsksForTheMainWindowToClose()
        {
            StartOnMenu();
            Tap(CurrentPage, "btnClose");
            // Tapping close navigates nowhere, so the menu stays the current page.
            Assert.IsType<MainPage>(CurrentPage);
        }

        [Fact]
        public void PinGlyphFillsOnceTextReachesThePosition()
        {
            var converter = new PinFontIconChangeConverter();
            // The parameter is a position: "12" is shorter than 3 and gives the first code, while
            // "123" reaches 3 and gives the second.
            Assert.Equal("\U000f0130", converter.Convert("12", typeof(string), "3", CultureInfo.InvariantCulture));
            Assert.Equal("\U000f012f", converter.Convert("123", typeof(string), "3", CultureInfo.InvariantCulture));
            // Null text counts as not reaching the position, even position 1.
            Assert.Equal("\U000f0130", converter.Convert(null, typeof(string), "1", CultureInfo.InvariantCulture));
        }
    }
}
