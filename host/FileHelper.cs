using System;
using System.IO;
using Dominoes_Scoring.Services;

namespace Host
{
    /// <summary>
    /// Files live in the local application data folder, which is created if missing.
    /// </summary>
    public class FileHelper : IFileHelper
    {
        public string GetLocalFilePath(string filename)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), filename);
        }
    }
}
