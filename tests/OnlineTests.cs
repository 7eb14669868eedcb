/*
 * Runs a ScoreServer on a free loopback port and points the game at it. The tests then check the
 * offer to submit, the submit form and the leaderboard against the scores the server holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Game;

public class OnlineTests
{
    static ScoreServer Serve()
    {
        int port = FreePort();
        ScoreServer server = new ScoreServer(port);
        Start(server: $"http://127.0.0.1:{port}/");
        return server;
    }

    [Fact]
    public void SubmitIsOfferedOnlyAboveTheLowestLeaderboardScore()
    {
        ScoreServer server = Serve();
        // Ten scores from 5 to 14 make the lowest 5, so a score of 5 is not offered Submit and a
        // score of 6 is.
        server.scores.AddRange(Enumerable.Range(5, 10).Select(s => ("p" + s, s)));
        Play();
        End(5);
        Assert.False(Shown("Submit"));
        Assert.Equal("", Text("Error"));
        Do("click Replay");
        End(6);
        Assert.True(Shown("Submit"));
        server.Stop();
    }

    [Fact]
    public void SubmitNeedsNameAndPhoneThenSendsTheScore()
    {
        ScoreServer server = Serve();
        Play();
        End(4);
        Do("click Submit", "click Send");
        Assert.Equal("Name is mandatory", Text("Error"));
        Do("type Name Ann Lee", "click Send");
        Assert.Equal("Phone number is mandatory", Text("Error"));
        Do("type Phone 555", "click Send");
        Assert.Equal("SCORE SUBMITTED", Text("Error"));
        Assert.False(Shown("Submit"));
        // The server holds exactly one entry: the name typed and the score of 4.
        Assert.Equal(("Ann Lee", 4), server.scores.Single());
        server.Stop();
    }

    [Fact]
    public void LeaderboardListsTheBestScoresInOrder()
    {
        ScoreServer server = Serve();
        server.scores.AddRange(new[] { ("Bo", 3), ("Al", 9) });
        Do("click Leaderboard");
        BoardControl[] rows = Object.FindObjectsOfType<BoardControl>();
        // Rows come sorted best first and numbered from 1, with the trophy only on the top row.
        Assert.Equal(new[] { "1 Al 9 True", "2 Bo 3 False" },
            rows.Select(r => $"{r.numberTxt.text} {r.nameTxt.text} {r.scoreTxt.text} {r.trophyImage.activeSelf}"));
        Assert.False(Shown("BusyPanel"));
        Do("click Back");
        Assert.Equal("MainScene", Scene);
        server.Stop();

        // Without a server argument the default address is used, so the leaderboard reports no
        // network.
        Start();
        Do("click Leaderboard");
        Assert.Equal("Network not available", Text("Error"));
    }
}
