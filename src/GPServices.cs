/*
 * Holds string identifiers for two achievements and one leaderboard as compile-time constants for
 * use across the program.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public static class GPServices
{
    public const string achievement_to_the_another_side = "ACHIEVEMENT_TO_THE_ANOTHER_SIDE_ID";
    public const string achievement_across_the_border = "ACHIEVEMENT_ACROSS_THE_BORDER_ID";

    public const string leaderboard_top_highscores = "LEADERBOARD_TOP_HIGHSCORES_ID";
}
