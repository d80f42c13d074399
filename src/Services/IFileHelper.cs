namespace Dominoes_Scoring.Services
{
    /// <summary>
    /// Platform code implements this to give the full path of a file in the app's local storage.
    /// </summary>
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
