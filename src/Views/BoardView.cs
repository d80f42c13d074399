/*
 * Shows the running score of a two-side dominoes game whose rounds are TeamGameModelTemp rows in
 * the SQLite database at App.DatabaseLocation. When the page appears, and whenever App sends
 * "OnCategoryCreated", RefreshBoard reloads the rows into the view model's List, sums the Them and
 * Us values and compares each total with App.score_global. Buttons push popups for saving, setting
 * and adding scores and for naming each side. A row's delete button or a tapped item goes through
 * DeleteRound, which confirms, deletes by Id and refreshes. App.AdsFlag, shared with the popups,
 * makes the next refresh load one interstitial, which the static handler shows once it loads.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Renderers;
using Dominoes_Scoring.Resources;
using Dominoes_Scoring.ViewModels;
using MarcTron.Plugin;
using MarcTron.Plugin.Controls;
using Rg.Plugins.Popup.Services;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
	public partial class BoardView : ContentPage
	{
		ImageButton btnBack;
		WrapButton btnSaveScore;
		WrapButton btnSetScore;
		WrapButton btnAddScore;
		Label lblThemName;
		ImageButton btnChangePropertyNameThem;
		Label lblEditNameThem;
		Label lblUsName;
		ImageButton btnChangePropertyNameUs;
		Label lblEditNameUs;
		Image imgThemWin;
		Label lblTotalThemValueHeader;
		Label lblTotalThemValue;
		Label lblScoreThemValue;
		Label lblTotalUsValueHeader;
		Label lblTotalUsValue;
		Label lblScoreUsValue;
		Image imgUsWin;
		ListView RecordsListView;
		Label lblHeaderListview;
		MTAdView myAds;

		/// <summary>
		/// Taken from the page's BindingContext; its List is replaced with a fresh collection on
		/// every refresh, not updated in place.
		/// </summary>
		TeamGameViewModel teamGameViewModel;

		/// <summary>
		/// The board of the unfinished game, kept in TeamGameModelTemp.
		/// </summary>
		public BoardView()
		{
			InitializeComponent();
			// InitializeComponent must run first so the BindingContext is in place; the cast
			// throws if that context is not a TeamGameViewModel.
			teamGameViewModel = (TeamGameViewModel)BindingContext;
		}

		/// <summary>
		/// The interstitial that either board asks for in LoadInterstitialIfFlagged is shown as soon
		/// as it loads; the handler is added once, however many boards are opened.
		/// </summary>
		static BoardView()
		{
			CrossMTAdmob.Current.OnInterstitialLoaded += (sender, arg) =>
			{
				CrossMTAdmob.Current.ShowInterstitial();
			};
		}

		/// <summary>
		/// The popups do not make this page appear again, so it listens for their
		/// "OnCategoryCreated" message while it is shown.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			MessagingCenter.Subscribe<App>(this, "OnCategoryCreated", (sender) => RefreshBoard());
			RefreshBoard();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Without this, a hidden board would keep refreshing on each message, and OnAppearing
			// would subscribe it again on top.
			MessagingCenter.Unsubscribe<App>(this, "OnCategoryCreated");
		}

		/// <summary>
		/// Reloads the rounds, the side names, the totals against the limit and the win images.
		/// </summary>
		private void RefreshBoard()
		{
			using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
			{
				// Creates the table when it does not exist yet, so the first refresh of a new game
				// reads an empty table instead of failing.
				conn.CreateTable<TeamGameModelTemp>();
				teamGameViewModel.List = new ObservableCollection<TeamGameModelTemp>(conn.Table<TeamGameModelTemp>().ToList());
			}

			lblThemName.Text = App.ThemName_global;
			lblUsName.Text = App.UsName_global;

			// Both sums are 0 when there are no rounds yet.
			int totalThem = teamGameViewModel.List.Sum(x => x.ThemValue);
			int totalUs = teamGameViewModel.List.Sum(x => x.UsValue);
			lblTotalThemValue.Text = totalThem.ToString();
			lblTotalUsValue.Text = totalUs.ToString();
			lblScoreThemValue.Text = "/" + App.score_global;
			lblScoreUsValue.Text = "/" + App.score_global;
			// The checks are independent, so both win images can show at once; with a limit of 150
			// and totals of 155 and 150, both are visible.
			imgThemWin.IsVisible = totalThem >= App.score_global;
			imgUsWin.IsVisible = totalUs >= App.score_global;

			// Every refresh checks the flag, including those after a delete or a popup message.
			LoadInterstitialIfFlagged();
		}

		/// <summary>
		/// The popups set AdsFlag to show an interstitial on the score board once; both boards ask
		/// for it here.
		/// </summary>
		internal static void LoadInterstitialIfFlagged()
		{
			if (App.AdsFlag)
			{
				// The flag is cleared before loading, so one flag setting yields at most one
				// interstitial even if the board refreshes again before it loads.
				App.AdsFlag = false;
				if (Device.RuntimePlatform == Device.iOS)
				{
					CrossMTAdmob.Current.LoadInterstitial("YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
				}
				if (Device.RuntimePlatform == Device.Android)
				{
					CrossMTAdmob.Current.LoadInterstitial("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID");
				}
			}
		}

		private async void BtnBack_OnClicked(object sender, EventArgs e)
		{
			if (await DisplayAlert(AppResources.msgImportant, AppResources.msgBackMenu, AppResources.msgYes, AppResources.msgNo))
			{
				await Navigation.PopAsync();
			}
		}

		private async void BtnSaveScore_OnClicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new SaveGamePopop());
		}

		private async void BtnSetScoreTeamPartner_OnClicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new SetScoreTeamGamePopop());
		}

		private async void BtnAddScoreTeamPartner_OnClicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new AddScoreTeamGamePopop());
		}

		private async void BtnSetNameThemTeamPartner_OnClicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new SetNameTeamGamePopop("Them"));
		}

		private async void BtnSetNameUsTeamPartner_OnClicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new SetNameTeamGamePopop("Us"));
		}

		private async void ListTamppedDelete_Clicked(object sender, ItemTappedEventArgs e)
		{
			// A tapped item gives its own row object, so the Id comes straight from it.
			await DeleteRound(((TeamGameModelTemp)e.Item).Id);
		}

		/// <summary>
		/// The row's Id is read from the hidden "lblId" label beside the button (see CreateScoreCell).
		/// </summary>
		private async void BtnDelete_Clicked(object sender, EventArgs e)
		{
			// The button's parent is the horizontal stack built in CreateScoreCell; First throws
			// if the hidden label is moved out of that stack.
			var lblId = ((Layout<View>)((View)sender).Parent).Children.First(x => x.StyleId == "lblId");
			// The label's text is the bound row Id, so int.Parse fails if the binding is removed.
			await DeleteRound(int.Parse(((Label)lblId).Text));
		}

		private async Task DeleteRound(int id)
		{
			if (!await DisplayAlert(AppResources.msgImportant, AppResources.msgDelete, AppResources.msgYes, AppResources.msgNo))
			{
				return;
			}

			int rowsDeleted;
			using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
			{
				// Deletes by primary key and returns the number of rows removed, which is 0 when
				// that Id is already gone.
				rowsDeleted = conn.Delete<TeamGameModelTemp>(id);
			}
			// The board is reloaded before the result alert, so the list behind the dialog is
			// already current.
			RefreshBoard();

			if (rowsDeleted > 0)
			{
				await DisplayAlert(AppResources.msgSuccess, AppResources.msgRecordDelete, AppResources.msgOk);
			}
			else
			{
				await DisplayAlert(AppResources.msgError, AppResources.msgRecordNotDelete, AppResources.msgOk);
			}
		}

		/// <summary>
		/// Builds the rows of RecordsListView from CreateScoreCell.
		/// </summary>
		sealed class RecordTemplateLoader
		{
			internal object[] parentValues;
			/// <summary>
			/// The page whose CreateScoreCell builds each row; every call returns a new cell.
			/// </summary>
			internal BoardView root;

			internal object LoadDataTemplate()
			{
				return root.CreateScoreCell();
			}
		}

		private ViewCell CreateScoreCell()
		{
			Color itemColor = Color.FromHex("#E9D8A6");

			var themLabel = new Label
			{
				BackgroundColor = itemColor,
				TextColor = Color.Black,
				FontAttributes = FontAttributes.Bold,
				FontSize = 20,
				Padding = new Thickness(0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// Bindings resolve against the cell's row object, here its ThemValue.
			themLabel.SetBinding(Label.TextProperty, "ThemValue");

			var themStack = new StackLayout
			{
				BackgroundColor = itemColor,
				Margin = new Thickness(0)
			};
			themStack.Children.Add(themLabel);
			Grid.SetRow(themStack, 0);
			Grid.SetColumn(themStack, 0);

			var usLabel = new Label
			{
				BackgroundColor = itemColor,
				TextColor = Color.Black,
				FontAttributes = FontAttributes.Bold,
				FontSize = 20,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness(35, 0, 0, 0),
				Margin = new Thickness(0)
			};
			usLabel.SetBinding(Label.TextProperty, "UsValue");

			var lblId = new Label
			{
				StyleId = "lblId",
				IsVisible = false
			};
			// Hidden holder of the row Id; BtnDelete_Clicked finds it by this StyleId, so the
			// StyleId and its place next to imgBtnDel must stay.
			lblId.SetBinding(Label.TextProperty, "Id");

			var imgBtnDel = new ImageButton
			{
				StyleId = "imgBtnDel",
				Source = "ImgDelete.png",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BorderColor = Color.FromHex("#005F73"),
				BorderWidth = 3,
				BackgroundColor = itemColor,
				Margin = new Thickness(0, 5, 5, 5),
				CornerRadius = 13,
				WidthRequest = 35,
				HeightRequest = 30
			};
			// Every cell gets the same handler, which tells rows apart only by the hidden Id label
			// beside the button.
			imgBtnDel.Clicked += BtnDelete_Clicked;

			var usStack = new StackLayout
			{
				BackgroundColor = itemColor,
				Margin = new Thickness(0, 3, 0, 3),
				Orientation = StackOrientation.Horizontal
			};
			usStack.Children.Add(usLabel);
			usStack.Children.Add(lblId);
			usStack.Children.Add(imgBtnDel);
			Grid.SetRow(usStack, 0);
			Grid.SetColumn(usStack, 1);

			var gridItem = new Grid
			{
				StyleId = "GridItem",
				BackgroundColor = itemColor,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			// Two fixed 180-unit columns put Them on the left and Us with the delete button on the
			// right; only row 0 gets children.
			gridItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
			gridItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
			gridItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
			gridItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
			gridItem.Children.Add(themStack);
			gridItem.Children.Add(usStack);

			var itemStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};
			itemStack.Children.Add(gridItem);

			// The cell height matches the 40-unit first grid row, so the second row does not show.
			return new ViewCell
			{
				Height = 40,
				View = itemStack
			};
		}
	}



}
