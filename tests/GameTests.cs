/*
 * Drives the game through Game.Command, as typed lines would, and checks the returned screens and
 * the engine's shared state. Each test builds a new Game, which relaunches the menu. Helpers chain
 * taps, pull the part after a name out of a screen line, and watch for button swaps frame by
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the engine's single game.
public class GameTests
{
    /// <summary>
    /// Returns only the screen after the last command, or an empty string when there are no
    /// commands.
    /// </summary>
    static string Tap(Game game, params string[] commands) => commands.Aggregate("", (screen, command) => game.Command(command));

    static Game Play(params string[] commands)
    {
        var game = new Game();
        Tap(game, commands);
        return game;
    }

    /// <summary>
    /// 4.1 s passes the start delay; at 3.8 s the race buttons are still refused.
    /// </summary>
    static Game Race(string mode) => Play(mode, "Next1", "Ready1", "Ready2", "wait 4.1");

    /// <summary>
    /// For "b1", the line "b1 (2.00, -5.00, 0.00)" gives " (2.00, -5.00, 0.00)"; a name with no
    /// line throws.
    /// </summary>
    static string Places(string screen, params string[] names) => string.Concat(names.Select(name => screen.Split('\n').First(line => line.StartsWith(name + " "))[name.Length..]));

    static void AssertSwaps(Game game, float minTime, float maxTime)
    {
        var before = game.Screen();
        float last = -1;
        var swaps = 0;
        // 600 frames of 0.02 s make 12 s; each time b1 moves, all four places must have changed in
        // pairs, b1 with b2 and b3 with b4.
        for (var frame = 0; frame < 600; frame++)
        {
            var screen = game.Command("wait 0.02");
            if (Places(screen, "b1") != Places(before, "b1"))
            {
                Assert.Equal(Places(before, "b2", "b1", "b4", "b3"), Places(screen, "b1", "b2", "b3", "b4"));
                // The first swap's gap is not checked, since no swap comes before it; later gaps
                // get 0.05 s of slack for the frame step.
                Assert.InRange(last < 0 ? minTime : Time.time - last, minTime, maxTime + 0.05f);
                last = Time.time;
                before = screen;
                swaps++;
            }
        }
        Assert.True(swaps > 2);
    }

    [Fact]
    public void MenuButtonsSetTheModeAndLoadCarSelection()
    {
        Assert.StartsWith("CarSelection", new Game().Command("NoMistake"));
        Assert.Equal("NoMistake", CallRaceWars.mode);
        Play("Race");
        Assert.Equal("Normal", CallRaceWars.mode);
    }

    [Fact]
    public void CameraIsPortrait()
    {
        Assert.StartsWith("Menu, aspect 0.67", new Game().Screen());
    }

    [Fact]
    public void NextAndPreviousShowOneCarAndWrapBothWays()
    {
        var game = Play("Race");
        // Previous from the first car wraps to Blue at selector 1's place; the split below finds
        // exactly two clones on screen.
        Assert.Contains("\nBlue(Clone) (0.00, -3.00", game.Command("Previous1"));
        var screen = game.Command("Next1");
        Assert.Contains("\nRed(Clone) (0.00, -3.00", screen);
        Assert.Equal(3, screen.Split("(Clone)").Length);
        Assert.Contains("\nGreen(Clone) (0.00, 3.00", game.Command("Next2"));
    }

    [Fact]
    public void ReadyFillsEachPlayerAndOnlyTheChosenCarsSurvive()
    {
        Play("Race", "Next1", "Ready1", "Previous2", "Ready2");
        Assert.Equal("Green(Clone)", Players.player1.name);
        Assert.Equal("Blue(Clone)", Players.player2.name);
        Assert.Equal(new[] { Players.player1, Players.player2 }, GameObject.all.Where(o => o.name.Contains("Clone") && !o.activeSelf));
    }

    [Fact]
    public void RaceStartsOnlyWhenBothPlayersAreReady()
    {
        var game = Play("Race", "Ready2");
        Assert.StartsWith("CarSelection", game.Command("wait 1"));
        Assert.StartsWith("RaceWars", game.Command("Ready1"));
    }

    [Fact]
    public void ChosenCarsStandHalfSizeAtTheStartAndButtonsWaitFourSeconds()
    {
        var game = Play("Race", "Next1", "Ready1", "Ready2", "wait 3.8");
        Assert.Equal(0.5f, Players.player1.transform.localScale.x);
        Assert.StartsWith("b1 can't be tapped", game.Command("b1"));
        game.Command("wait 0.3");
        Assert.Contains("\nGreen(Clone)(Clone) (0.00, 2.00", game.Command("b1"));
        Assert.Contains("\nRed(Clone)(Clone) (0.00, -2.00", game.Command("b3"));
    }

    [Fact]
    public void NoMoveBackBehindTheStartNoMistakesInNormalModeAndTwentyTwoMovesWin()
    {
        var game = Race("Race");
        // At the start, b2 moves nothing, so the alternating taps end where they began.
        var screen = Tap(game, "b2", "b1", "b2", "b1", "b2", "b1", "b2");
        Assert.Contains("\nPlayer1 (0.00, -4.00", screen);
        Assert.DoesNotContain("Mistakes", screen);
        screen = Tap(game, Enumerable.Repeat("b1", 22).ToArray());
        Assert.Contains("Result1 (0.00, -1.00, 0.00): Winner", screen);
        Assert.Contains("Result2 (0.00, 1.00, 0.00): Loser", screen);
        Assert.StartsWith("b3 can't be tapped", game.Command("b3"));
        Assert.StartsWith("Menu", game.Command("Back"));
    }

    [Fact]
    public void NoMistakeCountsBackMovesAndTheThirdLoses()
    {
        var game = Race("NoMistake");
        Assert.Contains("Mistakes1 (0.00, -2.00, 0.00): Mistakes Allowed: 2", Tap(game, "b1", "b2"));
        // Two more back moves make the third mistake.
        Assert.Contains("Result1 (0.00, -1.00, 0.00): Loser", Tap(game, "b1", "b2", "b1", "b2"));
        AssertSwaps(game, 2.5f, 3f);
    }

    [Fact]
    public void ButtonPairsSwapPlacesAtRandomTimes()
    {
        // Time is already past 4 s when the race loads, yet b1 still stands where the scene placed
        // it.
        var game = Play("wait 4", "Race", "Next1", "Ready1");
        Assert.Contains("\nb1 (2.00, -5.00", game.Command("Ready2"));
        AssertSwaps(game, 1f, 3.5f);
    }
}
