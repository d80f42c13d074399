// Stand-in for the Xamarin.Forms platform project (Android's Forms.Init and LoadApplication); no
// renderer is rebuilt and nothing is drawn. It gives Forms its platform services (RuntimePlatform
// "Android", main-thread work and timers run inline) and shows pages as the phone does for the
// app's code: the main page, and each page pushed or popped back to on its NavigationPage, is
// platform-enabled and gets Appearing; the page it replaces gets Disappearing. Alerts go out
// through MessagingCenter, as Forms sends them.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        /// <summary>
        /// Shows the app's main page, follows the navigation of its NavigationPage, and starts the app.
        /// </summary>
        public static void LoadApplication(Application application)
        {
            if (application.MainPage is NavigationPage navigationPage)
            {
                navigationPage.Pushed += (sender, e) =>
                {
                    var stack = navigationPage.Navigation.NavigationStack;
                    stack[stack.Count - 2].SendDisappearing();
                    Show(e.Page);
                };
                navigationPage.Popped += (sender, e) =>
                {
                    e.Page.SendDisappearing();
                    Show(navigationPage.CurrentPage);
                };
            }
            Show(application.MainPage);
            application.SendStart();
        }

        static void Show(Page page)
        {
            if (page is NavigationPage navigationPage)
                navigationPage.CurrentPage.IsPlatformEnabled = true;
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => action();

            public void StartTimer(TimeSpan interval, Func<bool> callback) => callback();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 16;
                    case NamedSize.Large: return 22;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

            public Ticker CreateTicker() => throw new NotSupportedException("No animations without a renderer.");

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("No network here.");

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No isolated storage here.");

            public void OpenUriAction(Uri uri) => throw new NotSupportedException("No browser here.");

            public void QuitApplication() => throw new NotSupportedException("The host ends the process itself.");
        }
    }
}
