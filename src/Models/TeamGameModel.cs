/*
 * Defines SQLite-net row types for team games. TeamGameModel and TeamGameModelTemp declare the
 * same columns in separate tables, AddTeamGameModel holds only an auto-incremented id, and
 * TemporaryGameModel carries the setup fields without an id or scores.
 */
using SQLite;

namespace Dominoes_Scoring.Models
{
    [Table("TeamGameModel")]
    public class TeamGameModel
    {        
        /// <summary>
        /// SQLite assigns the Id when the row is inserted.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Sets the column size in the created table, but SQLite does not enforce the length.
        /// </summary>
        [MaxLength(30)]
        public string Subject { get; set; } = "";
        /// <summary>
        /// Stored as text, so sorting by date depends on the string format written here.
        /// </summary>
        public string createDate { get; set; }
        /// <summary>
        /// A string rather than a bool, and new rows start as "New".
        /// </summary>
        public string IsWin { get; set; } = "New";
        public int FKey { get; set; }
        public string ThemName { get; set; } = "Them";
        public int ThemValue { get; set; }
        public string UsName { get; set; } = "Us";
        public int UsValue { get; set; } 
        public int ScoreLimit { get; set; } = 100;
        public string GameType { get; set; } = "";
    }

    /// <summary>
    /// Has no Table attribute, so its table takes the class name, and its columns must be kept
    /// matching TeamGameModel by hand.
    /// </summary>
    public class TeamGameModelTemp
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [MaxLength(30)]
        public string Subject { get; set; } = "";
        public string createDate { get; set; }
        public string IsWin { get; set; } = "New";
        public int FKey { get; set; }
        public string ThemName { get; set; } = "Them";
        public int ThemValue { get; set; }
        public string UsName { get; set; } = "Us";
        public int UsValue { get; set; }
        public int ScoreLimit { get; set; } = 100;
        public string GameType { get; set; } = "";
    }

    /// <summary>
    /// Emptied at every start.
    /// </summary>
    public class AddTeamGameModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
    }

    public class TemporaryGameModel
    {
        [MaxLength(30)]
        public string Subject { get; set; } = "";
        public int FKey { get; set; } = 0;
        public string createDate { get; set; }
        public string ThemName { get; set; } = "Them";
        public string UsName { get; set; } = "Us";
        public int ScoreLimit { get; set; } = 100;
        public string GameType { get; set; } = "";
    }
}
