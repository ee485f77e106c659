// Stand-in for the Steam client and the game's Steam leaderboards: the client counts as there, and the
// boards are kept in memory for the run.
using System.Collections.Generic;
using System.Linq;

public static class SteamManager
{
    public static bool Initialized { get { return true; } }
}

public class SteamStats
{
    public static SteamStats instance = new SteamStats();
    public int highestScore;
    readonly Dictionary<string, List<int>> boards = new Dictionary<string, List<int>>();

    public void UploadScore(string board, int score)
    {
        if (!boards.ContainsKey(board)) boards[board] = new List<int>();
        boards[board].Add(score);
    }

    // Sets highestScore to the best score on the board, 0 when there is none.
    public void FindHighestScore(string board)
    {
        highestScore = boards.TryGetValue(board, out var scores) ? scores.Max() : 0;
    }
}
