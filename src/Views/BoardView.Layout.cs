/*
 * Builds the scoring page in code: title-bar buttons, two team name and total panels, a list bound
 * to List, and an ad banner.
 */
namespace Dominoes_Scoring.Views {
    using System;
    using System.Reflection;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    using MarcTron.Plugin.Controls;
    using Dominoes_Scoring.ViewModels;
    using Dominoes_Scoring.Helpers;
    using Dominoes_Scoring.Renderers;
    
    
    public partial class BoardView : Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Names are registered first, and the merged dictionaries are added before the grid style
        /// is read, so the style lookup can find it.
        /// </summary>
        private void InitializeComponent() {
            var pageColor = Color.FromHex("#8ECAE6");
            var barColor = Color.FromHex("#005F73");
            var borderColor = Color.FromHex("#E9D8A6");

            string Translate(string key) =>
                (string)new TranslateExtension { Text = key }.ProvideValue(null);

            btnBack = new ImageButton();
            btnSaveScore = new WrapButton();
            btnSetScore = new WrapButton();
            btnAddScore = new WrapButton();
            lblThemName = new Label();
            btnChangePropertyNameThem = new ImageButton();
            lblEditNameThem = new Label();
            lblUsName = new Label();
            btnChangePropertyNameUs = new ImageButton();
            lblEditNameUs = new Label();
            imgThemWin = new Image();
            lblTotalThemValueHeader = new Label();
            lblTotalThemValue = new Label();
            lblScoreThemValue = new Label();
            lblTotalUsValueHeader = new Label();
            lblTotalUsValue = new Label();
            lblScoreUsValue = new Label();
            imgUsWin = new Image();
            RecordsListView = new ListView();
            lblHeaderListview = new Label();
            myAds = new MTAdView();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            var namedElements = new (string Name, Element Element)[] {
                ("btnBack", btnBack),
                ("btnSaveScore", btnSaveScore),
                ("btnSetScore", btnSetScore),
                ("btnAddScore", btnAddScore),
                ("lblThemName", lblThemName),
                ("btnChangePropertyNameThem", btnChangePropertyNameThem),
                ("lblEditNameThem", lblEditNameThem),
                ("lblUsName", lblUsName),
                ("btnChangePropertyNameUs", btnChangePropertyNameUs),
                ("lblEditNameUs", lblEditNameUs),
                ("imgThemWin", imgThemWin),
                ("lblTotalThemValueHeader", lblTotalThemValueHeader),
                ("lblTotalThemValue", lblTotalThemValue),
                ("lblScoreThemValue", lblScoreThemValue),
                ("lblTotalUsValueHeader", lblTotalUsValueHeader),
                ("lblTotalUsValue", lblTotalUsValue),
                ("lblScoreUsValue", lblScoreUsValue),
                ("imgUsWin", imgUsWin),
                ("RecordsListView", RecordsListView),
                ("lblHeaderListview", lblHeaderListview),
                ("myAds", myAds)
            };
            foreach (var named in namedElements) {
                nameScope.RegisterName(named.Name, named.Element);
                if (named.Element.StyleId == null) {
                    named.Element.StyleId = named.Name;
                }
            }

            var myResources = new ResourceDictionary();
            myResources.SetAndLoadSource(new Uri("../Styles/MyResources.xaml;assembly=Dominoes Scoring", UriKind.RelativeOrAbsolute), "Styles/MyResources.xaml", typeof(BoardView).GetTypeInfo().Assembly, null);
            var colors = new ResourceDictionary();
            colors.SetAndLoadSource(new Uri("../Styles/Colors.xaml;assembly=Dominoes Scoring", UriKind.RelativeOrAbsolute), "Styles/Colors.xaml", typeof(BoardView).GetTypeInfo().Assembly, null);

            BackgroundColor = pageColor;
            NavigationPage.SetHasBackButton(this, false);

            var titleBar = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 3, 0, 3),
                BackgroundColor = barColor
            };

            btnBack.Source = "BackMenu.png";
            btnBack.HeightRequest = 60;
            btnBack.WidthRequest = 66;
            btnBack.VerticalOptions = LayoutOptions.CenterAndExpand;
            btnBack.HorizontalOptions = LayoutOptions.Start;
            btnBack.Margin = new Thickness(-1, -3, 11, 0);
            btnBack.Padding = new Thickness(0);
            btnBack.BackgroundColor = barColor;
            btnBack.BorderColor = borderColor;
            btnBack.Clicked += BtnBack_OnClicked;
            titleBar.Children.Add(btnBack);

            btnSaveScore.HorizontalOptions = LayoutOptions.Center;
            btnSaveScore.VerticalOptions = LayoutOptions.CenterAndExpand;
            btnSaveScore.TextColor = Color.White;
            btnSaveScore.BorderColor = borderColor;
            btnSaveScore.BorderWidth = 2;
            btnSaveScore.FontSize = 11;
            btnSaveScore.HeightRequest = 48;
            btnSaveScore.WidthRequest = 96;
            btnSaveScore.BackgroundColor = barColor;
            btnSaveScore.Margin = new Thickness(-11, 0, 2, 0);
            btnSaveScore.Text = Translate("btnSave");
            btnSaveScore.CornerRadius = 15;
            btnSaveScore.Clicked += BtnSaveScore_OnClicked;
            titleBar.Children.Add(btnSaveScore);

            btnSetScore.HorizontalOptions = LayoutOptions.Center;
            btnSetScore.VerticalOptions = LayoutOptions.CenterAndExpand;
            btnSetScore.TextColor = Color.White;
            btnSetScore.BorderColor = borderColor;
            btnSetScore.BorderWidth = 2;
            btnSetScore.FontSize = 11;
            btnSetScore.HeightRequest = 48;
            btnSetScore.BackgroundColor = barColor;
            btnSetScore.Margin = new Thickness(0, 0, 2, 0);
            btnSetScore.Text = Translate("btnSetLimit");
            btnSetScore.CornerRadius = 15;
            btnSetScore.WidthRequest = 88;
            btnSetScore.Clicked += BtnSetScoreTeamPartner_OnClicked;
            titleBar.Children.Add(btnSetScore);

            btnAddScore.HorizontalOptions = LayoutOptions.End;
            btnAddScore.VerticalOptions = LayoutOptions.CenterAndExpand;
            btnAddScore.TextColor = Color.White;
            btnAddScore.BorderColor = borderColor;
            btnAddScore.BorderWidth = 2;
            btnAddScore.FontSize = 11;
            btnAddScore.HeightRequest = 48;
            btnAddScore.BackgroundColor = barColor;
            btnAddScore.Margin = new Thickness(0);
            btnAddScore.Text = Translate("btnAddPoints");
            btnAddScore.CornerRadius = 15;
            btnAddScore.WidthRequest = 88;
            btnAddScore.Clicked += BtnAddScoreTeamPartner_OnClicked;
            titleBar.Children.Add(btnAddScore);

            NavigationPage.SetTitleView(this, titleBar);
            BindingContext = new TeamGameViewModel();
            Resources.Add(myResources);
            Resources.Add(colors);
            // The styles sit in the merged dictionaries, which only TryGetValue searches.
            Resources.TryGetValue("GridInHeaderStyle", out var gridInHeaderStyle);

            var contentLayout = new StackLayout {
                Padding = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var headerGrid = new Grid();
            headerGrid.Style = (Style)gridInHeaderStyle;
            headerGrid.HorizontalOptions = LayoutOptions.Center;
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var themFrame = new Frame {
                BackgroundColor = barColor,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 180,
                HeightRequest = 70,
                CornerRadius = 20
            };
            Grid.SetColumn(themFrame, 0);
            Grid.SetRow(themFrame, 0);
            var themLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            lblThemName.Margin = new Thickness(0);
            lblThemName.Padding = new Thickness(0);
            lblThemName.Text = Translate("lblThem");
            lblThemName.FontAttributes = FontAttributes.Bold;
            lblThemName.HorizontalTextAlignment = TextAlignment.Center;
            lblThemName.FontSize = 24;
            lblThemName.TextColor = Color.AliceBlue;
            themLayout.Children.Add(lblThemName);

            var themNameRow = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center
            };

            btnChangePropertyNameThem.Source = "edit.png";
            btnChangePropertyNameThem.HorizontalOptions = LayoutOptions.Center;
            btnChangePropertyNameThem.VerticalOptions = LayoutOptions.Center;
            btnChangePropertyNameThem.BorderColor = borderColor;
            btnChangePropertyNameThem.BorderWidth = 1;
            btnChangePropertyNameThem.HeightRequest = 26;
            btnChangePropertyNameThem.WidthRequest = 40;
            btnChangePropertyNameThem.BackgroundColor = barColor;
            btnChangePropertyNameThem.CornerRadius = 5;
            btnChangePropertyNameThem.Margin = new Thickness(0);
            btnChangePropertyNameThem.Padding = new Thickness(0);
            btnChangePropertyNameThem.Clicked += BtnSetNameThemTeamPartner_OnClicked;
            themNameRow.Children.Add(btnChangePropertyNameThem);

            lblEditNameThem.Margin = new Thickness(0);
            lblEditNameThem.Padding = new Thickness(0);
            lblEditNameThem.Text = Translate("lblEditName2");
            lblEditNameThem.FontAttributes = FontAttributes.Italic;
            lblEditNameThem.HorizontalTextAlignment = TextAlignment.Center;
            lblEditNameThem.FontSize = 12;
            lblEditNameThem.TextColor = Color.AliceBlue;
            themNameRow.Children.Add(lblEditNameThem);

            themLayout.Children.Add(themNameRow);
            themFrame.Content = themLayout;
            headerGrid.Children.Add(themFrame);

            var usFrame = new Frame {
                BackgroundColor = barColor,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 180,
                HeightRequest = 70,
                CornerRadius = 20
            };
            Grid.SetColumn(usFrame, 1);
            Grid.SetRow(usFrame, 0);
            var usLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            lblUsName.Margin = new Thickness(0);
            lblUsName.Padding = new Thickness(0);
            lblUsName.Text = Translate("lblUs");
            lblUsName.FontAttributes = FontAttributes.Bold;
            lblUsName.HorizontalTextAlignment = TextAlignment.Center;
            lblUsName.FontSize = 24;
            lblUsName.TextColor = Color.AliceBlue;
            usLayout.Children.Add(lblUsName);

            var usNameRow = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center
            };

            btnChangePropertyNameUs.Source = "edit.png";
            btnChangePropertyNameUs.HorizontalOptions = LayoutOptions.Center;
            btnChangePropertyNameUs.VerticalOptions = LayoutOptions.Center;
            btnChangePropertyNameUs.BorderColor = borderColor;
            btnChangePropertyNameUs.BorderWidth = 1;
            btnChangePropertyNameUs.HeightRequest = 26;
            btnChangePropertyNameUs.WidthRequest = 40;
            btnChangePropertyNameUs.BackgroundColor = barColor;
            btnChangePropertyNameUs.CornerRadius = 5;
            btnChangePropertyNameUs.Margin = new Thickness(0);
            btnChangePropertyNameUs.Padding = new Thickness(0);
            btnChangePropertyNameUs.Clicked += BtnSetNameUsTeamPartner_OnClicked;
            usNameRow.Children.Add(btnChangePropertyNameUs);

            lblEditNameUs.Margin = new Thickness(0);
            lblEditNameUs.Padding = new Thickness(0);
            lblEditNameUs.Text = Translate("lblEditName2");
            lblEditNameUs.FontAttributes = FontAttributes.Italic;
            lblEditNameUs.HorizontalTextAlignment = TextAlignment.Center;
            lblEditNameUs.FontSize = 12;
            lblEditNameUs.TextColor = Color.AliceBlue;
            usNameRow.Children.Add(lblEditNameUs);

            usLayout.Children.Add(usNameRow);
            usFrame.Content = usLayout;
            headerGrid.Children.Add(usFrame);
            contentLayout.Children.Add(headerGrid);

            var scoreLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = pageColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 5, 5, 10)
            };

            var scoreGrid = new Grid();
            scoreGrid.Style = (Style)gridInHeaderStyle;
            scoreGrid.HorizontalOptions = LayoutOptions.CenterAndExpand;
            scoreGrid.Padding = new Thickness(0);
            scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            scoreGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            scoreGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            imgThemWin.Source = "ImgWin.png";
            imgThemWin.HeightRequest = 50;
            imgThemWin.WidthRequest = 25;
            imgThemWin.VerticalOptions = LayoutOptions.Center;
            imgThemWin.HorizontalOptions = LayoutOptions.Start;
            imgThemWin.IsVisible = false;
            imgThemWin.Margin = new Thickness(0, 0, 5, 0);
            imgThemWin.BackgroundColor = Color.Transparent;
            scoreGrid.Children.Add(imgThemWin);

            var themScoreFrame = new Frame {
                BackgroundColor = barColor,
                BorderColor = Color.AliceBlue,
                Padding = new Thickness(5, 10, 5, 5),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 140,
                HeightRequest = 85,
                CornerRadius = 0
            };
            Grid.SetColumn(themScoreFrame, 0);
            Grid.SetRow(themScoreFrame, 0);
            var themScoreLayout = new StackLayout {
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetColumn(themScoreLayout, 0);

            lblTotalThemValueHeader.Text = Translate("lblTotal");
            lblTotalThemValueHeader.TextColor = Color.AliceBlue;
            lblTotalThemValueHeader.BackgroundColor = barColor;
            Grid.SetColumn(lblTotalThemValueHeader, 0);
            Grid.SetRow(lblTotalThemValueHeader, 0);
            lblTotalThemValueHeader.HorizontalOptions = LayoutOptions.Center;
            lblTotalThemValueHeader.FontSize = 19;
            lblTotalThemValueHeader.FontAttributes = FontAttributes.Bold;
            lblTotalThemValueHeader.HorizontalTextAlignment = TextAlignment.Center;
            themScoreLayout.Children.Add(lblTotalThemValueHeader);

            lblTotalThemValue.TextColor = Color.AliceBlue;
            lblTotalThemValue.BackgroundColor = barColor;
            Grid.SetColumn(lblTotalThemValue, 0);
            Grid.SetRow(lblTotalThemValue, 0);
            lblTotalThemValue.HorizontalOptions = LayoutOptions.Center;
            lblTotalThemValue.FontSize = 30;
            lblTotalThemValue.FontAttributes = FontAttributes.Bold;
            lblTotalThemValue.HorizontalTextAlignment = TextAlignment.Center;
            themScoreLayout.Children.Add(lblTotalThemValue);

            lblScoreThemValue.Text = "/200 ";
            lblScoreThemValue.TextColor = Color.AliceBlue;
            lblScoreThemValue.BackgroundColor = barColor;
            Grid.SetColumn(lblScoreThemValue, 0);
            Grid.SetRow(lblScoreThemValue, 0);
            lblScoreThemValue.HorizontalOptions = LayoutOptions.End;
            lblScoreThemValue.FontSize = 14;
            lblScoreThemValue.FontAttributes = FontAttributes.Bold;
            lblScoreThemValue.HorizontalTextAlignment = TextAlignment.Center;
            themScoreLayout.Children.Add(lblScoreThemValue);

            themScoreFrame.Content = themScoreLayout;
            scoreGrid.Children.Add(themScoreFrame);

            var usScoreFrame = new Frame {
                BackgroundColor = barColor,
                BorderColor = Color.AliceBlue,
                Padding = new Thickness(5, 10, 5, 5),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 140,
                HeightRequest = 85,
                CornerRadius = 0
            };
            Grid.SetColumn(usScoreFrame, 1);
            Grid.SetRow(usScoreFrame, 0);
            var usScoreLayout = new StackLayout {
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetColumn(usScoreLayout, 1);

            lblTotalUsValueHeader.Text = Translate("lblTotal");
            lblTotalUsValueHeader.TextColor = Color.AliceBlue;
            lblTotalUsValueHeader.BackgroundColor = barColor;
            Grid.SetColumn(lblTotalUsValueHeader, 1);
            Grid.SetRow(lblTotalUsValueHeader, 0);
            lblTotalUsValueHeader.HorizontalOptions = LayoutOptions.Center;
            lblTotalUsValueHeader.FontSize = 19;
            lblTotalUsValueHeader.FontAttributes = FontAttributes.Bold;
            lblTotalUsValueHeader.HorizontalTextAlignment = TextAlignment.Center;
            usScoreLayout.Children.Add(lblTotalUsValueHeader);

            lblTotalUsValue.TextColor = Color.AliceBlue;
            lblTotalUsValue.BackgroundColor = barColor;
            Grid.SetColumn(lblTotalUsValue, 1);
            Grid.SetRow(lblTotalUsValue, 0);
            lblTotalUsValue.HorizontalOptions = LayoutOptions.Center;
            lblTotalUsValue.FontSize = 30;
            lblTotalUsValue.FontAttributes = FontAttributes.Bold;
            lblTotalUsValue.HorizontalTextAlignment = TextAlignment.Center;
            usScoreLayout.Children.Add(lblTotalUsValue);

            lblScoreUsValue.Text = "/200 ";
            lblScoreUsValue.TextColor = Color.AliceBlue;
            lblScoreUsValue.BackgroundColor = barColor;
            Grid.SetColumn(lblScoreUsValue, 1);
            Grid.SetRow(lblScoreUsValue, 0);
            lblScoreUsValue.HorizontalOptions = LayoutOptions.End;
            lblScoreUsValue.FontSize = 14;
            lblScoreUsValue.FontAttributes = FontAttributes.Bold;
            lblScoreUsValue.HorizontalTextAlignment = TextAlignment.Center;
            usScoreLayout.Children.Add(lblScoreUsValue);

            usScoreFrame.Content = usScoreLayout;
            scoreGrid.Children.Add(usScoreFrame);

            imgUsWin.Source = "ImgWin.png";
            Grid.SetColumn(imgUsWin, 1);
            Grid.SetRow(imgUsWin, 0);
            imgUsWin.HeightRequest = 50;
            imgUsWin.WidthRequest = 25;
            imgUsWin.VerticalOptions = LayoutOptions.Center;
            imgUsWin.HorizontalOptions = LayoutOptions.End;
            imgUsWin.IsVisible = false;
            imgUsWin.Margin = new Thickness(5, 0, 0, 0);
            imgUsWin.BackgroundColor = Color.Transparent;
            scoreGrid.Children.Add(imgUsWin);

            scoreLayout.Children.Add(scoreGrid);
            contentLayout.Children.Add(scoreLayout);

            var listLayout = new StackLayout {
                Padding = new Thickness(5, 3, 5, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            RecordsListView.SetBinding(ListView.ItemsSourceProperty, "List");
            RecordsListView.RowHeight = 40;
            RecordsListView.SeparatorColor = barColor;
            RecordsListView.SeparatorVisibility = SeparatorVisibility.Default;
            RecordsListView.BackgroundColor = pageColor;
            RecordsListView.ItemTapped += ListTamppedDelete_Clicked;
            RecordsListView.HeightRequest = 390;
            RecordsListView.WidthRequest = 180;

            var listHeader = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 5)
            };

            lblHeaderListview.Text = Translate("lblGamePoints");
            lblHeaderListview.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            lblHeaderListview.FontAttributes = FontAttributes.Italic | FontAttributes.Bold;
            lblHeaderListview.TextColor = Color.White;
            lblHeaderListview.BackgroundColor = pageColor;
            lblHeaderListview.HorizontalOptions = LayoutOptions.CenterAndExpand;
            listHeader.Children.Add(lblHeaderListview);

            RecordsListView.Header = listHeader;

            var templateLoader = new RecordTemplateLoader();
            var recordTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            templateLoader.parentValues = new object[] { recordTemplate, RecordsListView, listLayout, contentLayout, this };
            templateLoader.root = this;
            RecordsListView.ItemTemplate = recordTemplate;

            listLayout.Children.Add(RecordsListView);
            contentLayout.Children.Add(listLayout);

            myAds.VerticalOptions = LayoutOptions.EndAndExpand;
            myAds.IsVisible = true;
            if (Device.RuntimePlatform == Device.Android) {
                myAds.AdsId = "YOUR_ANDROID_AD_UNIT_ID";
            }
            else if (Device.RuntimePlatform == Device.iOS) {
                myAds.AdsId = "YOUR_IOS_AD_UNIT_ID";
            }
            else {
                myAds.AdsId = null;
            }
            switch (Device.Idiom) {
                case TargetIdiom.Phone:
                    myAds.HeightRequest = 80;
                    break;
                case TargetIdiom.Tablet:
                case TargetIdiom.Desktop:
                    myAds.HeightRequest = 90;
                    break;
            }
            contentLayout.Children.Add(myAds);

            Content = contentLayout;
        }
    }
}
