namespace Dominoes_Scoring.Views {
    using System;
    using System.Reflection;
    using Dominoes_Scoring.Helpers;
    using Dominoes_Scoring.Renderers;
    using Dominoes_Scoring.ViewModels;
    using MarcTron.Plugin.Controls;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class BoardViewEdit : ContentPage {
        
        [System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            var headerColor = Color.FromHex("#005F73");
            var pageColor = Color.FromHex("#8ECAE6");
            var borderColor = Color.FromHex("#E9D8A6");
            var assembly = typeof(BoardViewEdit).GetTypeInfo().Assembly;

            var myResources = new ResourceDictionary();
            myResources.SetAndLoadSource(new Uri("../Styles/MyResources.xaml;assembly=Dominoes Scoring", UriKind.RelativeOrAbsolute), "Styles/MyResources.xaml", assembly, null);
            var colorResources = new ResourceDictionary();
            colorResources.SetAndLoadSource(new Uri("../Styles/Colors.xaml;assembly=Dominoes Scoring", UriKind.RelativeOrAbsolute), "Styles/Colors.xaml", assembly, null);

            BackgroundColor = pageColor;
            NavigationPage.SetHasBackButton(this, false);

            var titleLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 3, 0, 3),
                BackgroundColor = headerColor
            };

            btnBack = new ImageButton {
                Source = "BackMenu.png",
                HeightRequest = 60,
                WidthRequest = 66,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(-1, -3, 11, 0),
                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = headerColor,
                BorderColor = borderColor
            };
            btnBack.Clicked += BtnBack_OnClicked;
            titleLayout.Children.Add(btnBack);

            btnSaveScore = new WrapButton {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                BorderColor = borderColor,
                BorderWidth = 2,
                FontSize = 11,
                HeightRequest = 48,
                WidthRequest = 96,
                BackgroundColor = headerColor,
                Margin = new Thickness(-11, 0, 2, 0),
                Text = Translate("btnSave"),
                CornerRadius = 13
            };
            btnSaveScore.Clicked += BtnSaveScore_OnClicked;
            titleLayout.Children.Add(btnSaveScore);

            btnSetScore = new WrapButton {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                BorderColor = borderColor,
                BorderWidth = 2,
                FontSize = 11,
                HeightRequest = 48,
                BackgroundColor = headerColor,
                Margin = new Thickness(0, 0, 2, 0),
                Text = Translate("btnSetLimit"),
                CornerRadius = 15,
                WidthRequest = 88
            };
            btnSetScore.Clicked += BtnSetScoreTeamPartner_OnClicked;
            titleLayout.Children.Add(btnSetScore);

            btnAddScore = new WrapButton {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                BorderColor = borderColor,
                BorderWidth = 2,
                FontSize = 11,
                HeightRequest = 48,
                BackgroundColor = headerColor,
                Margin = new Thickness(0, 0, 2, 0),
                Text = Translate("btnAddPoints"),
                CornerRadius = 15,
                WidthRequest = 88
            };
            btnAddScore.Clicked += BtnAddScoreTeamPartner_OnClicked;
            titleLayout.Children.Add(btnAddScore);

            NavigationPage.SetTitleView(this, titleLayout);
            BindingContext = new TeamGameViewModel();
            Resources.Add(myResources);
            Resources.Add(colorResources);
            // The styles sit in the merged dictionaries, which only TryGetValue searches.
            Resources.TryGetValue("GridInHeaderStyle", out var gridInHeaderStyle);

            var pageLayout = new StackLayout {
                Padding = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Team names
            var namesGrid = new Grid {
                Style = (Style)gridInHeaderStyle,
                HorizontalOptions = LayoutOptions.Center
            };
            namesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            namesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            namesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            namesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var themNameFrame = new Frame {
                BackgroundColor = headerColor,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 180,
                HeightRequest = 70,
                CornerRadius = 20
            };
            Grid.SetColumn(themNameFrame, 0);
            Grid.SetRow(themNameFrame, 0);
            var themNameLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0)
            };
            lblThemName = new Label {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 24,
                TextColor = Color.AliceBlue
            };
            lblThemName.SetBinding(Label.TextProperty, "ThemName", BindingMode.TwoWay);
            themNameLayout.Children.Add(lblThemName);
            var themEditLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Center
            };
            btnChangePropertyNameThem = new ImageButton {
                Source = "edit.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BorderColor = borderColor,
                BorderWidth = 1,
                HeightRequest = 26,
                WidthRequest = 40,
                BackgroundColor = headerColor,
                CornerRadius = 5,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0)
            };
            btnChangePropertyNameThem.Clicked += BtnSetNameThemTeamPartner_OnClicked;
            themEditLayout.Children.Add(btnChangePropertyNameThem);
            lblEditNameThem = new Label {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                Text = Translate("lblEditName2"),
                FontAttributes = FontAttributes.Italic,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = Color.AliceBlue
            };
            themEditLayout.Children.Add(lblEditNameThem);
            themNameLayout.Children.Add(themEditLayout);
            themNameFrame.Content = themNameLayout;
            namesGrid.Children.Add(themNameFrame);

            var usNameFrame = new Frame {
                BackgroundColor = headerColor,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 180,
                HeightRequest = 70,
                CornerRadius = 20
            };
            Grid.SetColumn(usNameFrame, 1);
            Grid.SetRow(usNameFrame, 0);
            var usNameLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0)
            };
            lblUsName = new Label {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 24,
                TextColor = Color.AliceBlue
            };
            lblUsName.SetBinding(Label.TextProperty, "UsName", BindingMode.TwoWay);
            usNameLayout.Children.Add(lblUsName);
            var usEditLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Center
            };
            btnChangePropertyNameUs = new ImageButton {
                Source = "edit.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BorderColor = borderColor,
                BorderWidth = 1,
                HeightRequest = 26,
                WidthRequest = 40,
                BackgroundColor = headerColor,
                CornerRadius = 5,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0)
            };
            btnChangePropertyNameUs.Clicked += BtnSetNameUsTeamPartner_OnClicked;
            usEditLayout.Children.Add(btnChangePropertyNameUs);
            lblEditNameUs = new Label {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                Text = Translate("lblEditName2"),
                FontAttributes = FontAttributes.Italic,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = Color.AliceBlue
            };
            usEditLayout.Children.Add(lblEditNameUs);
            usNameLayout.Children.Add(usEditLayout);
            usNameFrame.Content = usNameLayout;
            namesGrid.Children.Add(usNameFrame);
            pageLayout.Children.Add(namesGrid);

            // Team totals
            var totalsLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = pageColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 5, 5, 10)
            };
            var totalsGrid = new Grid {
                Style = (Style)gridInHeaderStyle,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0)
            };
            totalsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            totalsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            totalsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            imgThemWin = new Image {
                Source = "ImgWin.png",
                HeightRequest = 50,
                WidthRequest = 25,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                IsVisible = false,
                Margin = new Thickness(0, 0, 5, 0)
            };
            totalsGrid.Children.Add(imgThemWin);

            var themTotalFrame = new Frame {
                BackgroundColor = headerColor,
                BorderColor = Color.AliceBlue,
                Padding = new Thickness(5, 10, 5, 5),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 140,
                HeightRequest = 85,
                CornerRadius = 0
            };
            Grid.SetColumn(themTotalFrame, 0);
            Grid.SetRow(themTotalFrame, 0);
            var themTotalLayout = new StackLayout {
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetColumn(themTotalLayout, 0);
            lblTotalThemValueHeader = new Label {
                Text = Translate("lblTotal"),
                TextColor = Color.AliceBlue,
                BackgroundColor = headerColor,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 19,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblTotalThemValueHeader, 0);
            Grid.SetRow(lblTotalThemValueHeader, 0);
            themTotalLayout.Children.Add(lblTotalThemValueHeader);
            lblTotalThemValue = new Label {
                TextColor = Color.AliceBlue,
                BackgroundColor = headerColor,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 30,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblTotalThemValue, 0);
            Grid.SetRow(lblTotalThemValue, 0);
            themTotalLayout.Children.Add(lblTotalThemValue);
            lblScoreThemValue = new Label {
                Text = "/200 ",
                TextColor = Color.AliceBlue,
                BackgroundColor = headerColor,
                HorizontalOptions = LayoutOptions.End,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblScoreThemValue, 0);
            Grid.SetRow(lblScoreThemValue, 0);
            themTotalLayout.Children.Add(lblScoreThemValue);
            themTotalFrame.Content = themTotalLayout;
            totalsGrid.Children.Add(themTotalFrame);

            var usTotalFrame = new Frame {
                BackgroundColor = headerColor,
                BorderColor = Color.AliceBlue,
                Padding = new Thickness(5, 10, 5, 5),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 140,
                HeightRequest = 85,
                CornerRadius = 0
            };
            Grid.SetColumn(usTotalFrame, 1);
            Grid.SetRow(usTotalFrame, 0);
            var usTotalLayout = new StackLayout {
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetColumn(usTotalLayout, 1);
            lblTotalUsValueHeader = new Label {
                Text = Translate("lblTotal"),
                TextColor = Color.AliceBlue,
                BackgroundColor = headerColor,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 19,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblTotalUsValueHeader, 1);
            Grid.SetRow(lblTotalUsValueHeader, 0);
            usTotalLayout.Children.Add(lblTotalUsValueHeader);
            lblTotalUsValue = new Label {
                TextColor = Color.AliceBlue,
                BackgroundColor = headerColor,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 30,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblTotalUsValue, 1);
            Grid.SetRow(lblTotalUsValue, 0);
            usTotalLayout.Children.Add(lblTotalUsValue);
            lblScoreUsValue = new Label {
                Text = "/200 ",
                TextColor = Color.AliceBlue,
                BackgroundColor = headerColor,
                HorizontalOptions = LayoutOptions.End,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblScoreUsValue, 1);
            Grid.SetRow(lblScoreUsValue, 0);
            usTotalLayout.Children.Add(lblScoreUsValue);
            usTotalFrame.Content = usTotalLayout;
            totalsGrid.Children.Add(usTotalFrame);

            imgUsWin = new Image {
                Source = "ImgWin.png",
                HeightRequest = 50,
                WidthRequest = 25,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                IsVisible = false,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetColumn(imgUsWin, 1);
            Grid.SetRow(imgUsWin, 0);
            totalsGrid.Children.Add(imgUsWin);
            totalsLayout.Children.Add(totalsGrid);
            pageLayout.Children.Add(totalsLayout);

            // Round points
            var listLayout = new StackLayout {
                Padding = new Thickness(5, 3, 5, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            RecordsListView = new ListView {
                RowHeight = 40,
                SeparatorColor = headerColor,
                SeparatorVisibility = SeparatorVisibility.Default,
                BackgroundColor = pageColor,
                HeightRequest = 390,
                WidthRequest = 180
            };
            RecordsListView.SetBinding(ListView.ItemsSourceProperty, "ListTmp");
            RecordsListView.ItemTapped += ListTamppedDelete_Clicked;

            var listHeaderLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 5)
            };
            lblHeaderListview = new Label {
                Text = Translate("lblGamePoints"),
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                FontAttributes = FontAttributes.Italic | FontAttributes.Bold,
                TextColor = Color.White,
                BackgroundColor = pageColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            listHeaderLayout.Children.Add(lblHeaderListview);
            RecordsListView.Header = listHeaderLayout;

            var recordTemplate = new RecordTemplate();
            var dataTemplate = new DataTemplate(recordTemplate.LoadDataTemplate);
            recordTemplate.parentValues = new object[] { dataTemplate, RecordsListView, listLayout, pageLayout, this };
            recordTemplate.root = this;
            RecordsListView.ItemTemplate = dataTemplate;
            listLayout.Children.Add(RecordsListView);
            pageLayout.Children.Add(listLayout);

            // Banner ad
            myAds = new MTAdView {
                VerticalOptions = LayoutOptions.EndAndExpand,
                IsVisible = true
            };
            if (Device.RuntimePlatform == Device.Android)
                myAds.AdsId = "YOUR_ANDROID_AD_UNIT_ID";
            else if (Device.RuntimePlatform == Device.iOS)
                myAds.AdsId = "YOUR_IOS_AD_UNIT_ID";
            if (Device.Idiom == TargetIdiom.Phone)
                myAds.HeightRequest = 80;
            else if (Device.Idiom == TargetIdiom.Tablet || Device.Idiom == TargetIdiom.Desktop)
                myAds.HeightRequest = 90;
            pageLayout.Children.Add(myAds);

            Content = pageLayout;
        }

        private static string Translate(string key) {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
