using System;
using Dominoes_Scoring;
using Dominoes_Scoring.Services;
using Xamarin.Forms;

namespace Host
{
    /// <summary>
    /// Does the phone's platform project's part: initialises Forms on the platform stand-in,
    /// registers the platform services, creates the app and starts it. There is no renderer, so
    /// it ends once the first page has opened.
    /// </summary>
    public static class Program
    {
        public static App Start()
        {
            Forms.Init();
            DependencyService.Register<IFileHelper, FileHelper>();
            var app = new App();
            Forms.LoadApplication(app);
            return app;
        }

        public static void Main()
        {
            var app = Start();
            Console.WriteLine("Opened " + ((NavigationPage)app.MainPage).CurrentPage.GetType().Name);
        }
    }
}
