/*
 * Gives the one user-stage-clear leaderboard its Google Play Games ID through Cross.EnumLabel.
 */
using UnityEngine;

public enum GooglePlayGamesLeaderboardId
{
    [Cross.EnumLabel("YOUR_LEADERBOARD_ID_USER_STAGE_CLEAR")] UserStageClear
}
