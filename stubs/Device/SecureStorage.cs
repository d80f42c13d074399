// Stand-in for the device's secure storage and version tracking (Xamarin.Essentials only throws
// off the phone). Values are kept in a small file in the local application data folder, so a
// second start finds them; each call completes at once, as the phone's store does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SecureStorage.txt");

        static Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var tab = line.IndexOf('\t');
                    values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
            return values;
        }

        static void Write(Dictionary<string, string> values)
        {
            File.WriteAllLines(FilePath, values.Select(v => v.Key + "\t" + v.Value));
        }

        public static Task<string> GetAsync(string key)
        {
            Read().TryGetValue(key, out var value);
            return Task.FromResult(value);
        }

        public static Task SetAsync(string key, string value)
        {
            var values = Read();
            values[key] = value;
            Write(values);
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            var values = Read();
            var removed = values.Remove(key);
            Write(values);
            return removed;
        }
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
    }
}
