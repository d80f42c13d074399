using System;
using SQLite;

namespace Dominoes_Scoring.Tables
{
    /// <summary>
    /// Players; row Id 1 is seeded at start with a placeholder name.
    /// </summary>
    public class Player
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Date
    {
        [PrimaryKey]
        public int Id { get; set; }
    }

    /// <summary>
    /// Dates and score limit of a game; row Id 1 is seeded on the first start.
    /// </summary>
    public class DateTemp
    {
        [PrimaryKey]
        public int Id { get; set; }
        public DateTime DateCreate { get; set; }
        public DateTime DatePlayed { get; set; }
        public DateTime ExprDate { get; set; }
        public int ScoreLimit { get; set; }
    }

    /// <summary>
    /// The two default sides, Id 1 and Id 2, seeded at start.
    /// </summary>
    public class PlayerTemp
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Image { get; set; }
    }

    public class InitGame
    {
        [PrimaryKey]
        public int Id { get; set; }
    }

    public class ScoreTemp
    {
        [PrimaryKey]
        public int Id { get; set; }
    }
}
