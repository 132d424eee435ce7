/*
 * Plays levels through the GameTest helpers and checks what the game saves to PlayerPrefs, shows
 * in the UI or sets on line components. Each test loads a level, then draws strokes, clicks or
 * enters triggers before asserting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, at their edges.
/// </summary>
public class RuleTests : GameTest {
    /// <summary>
    /// Each row pairs a line count with the stars expected: 2 lines gives 3 stars and 8 gives 0.
    /// </summary>
    [Theory]
    [InlineData(2, 3)]
    [InlineData(3, 2)]
    [InlineData(5, 2)]
    [InlineData(6, 1)]
    [InlineData(7, 1)]
    [InlineData(8, 0)]
    public void StarsFallAsLinesRise(int lines, int stars) {
        PlayLevel(1);
        GameManager.Instance.totalLine = lines;
        GameManager.Instance.Win();
        Assert.Equal(stars, PlayerPrefs.GetInt("Level1"));
        // Waits before counting so the result panel's stars have been set active.
        Run("wait 2");
        Assert.Equal(stars, UIManager.Instance.panelResult.arrStar.Count(s => s.activeSelf));
    }

    [Fact]
    public void AStrokeStopsShortOfTheWallAndItsCollidersFollowTheSlope() {
        PlayLevel(1);
        // World (-4, -1.5) down to (-3, -2.5), up to (-1, -1.5), then right through the wall at x -0.25..0.25.
        Stroke((560, 390), (660, 290), (860, 390), (1060, 390));
        var line = Find("Line(Clone)");
        var points = line.GetComponent<LineRenderer>();
        var xs = Enumerable.Range(0, points.numPositions).Select(i => points.GetPosition(i).x).ToArray();
        Assert.All(xs, x => Assert.True(x < -0.25f));
        // The stroke ends near x -0.35, about 0.1 short of the wall's left face at -0.25.
        Assert.Contains(xs, x => Mathf.Abs(x + 0.35f) < 0.01f);
        // 315 degrees is -45, the slope of the first segment, which drops 1 over 1; 26.6 is
        // atan(1/2) for the second, which rises 1 over 2.
        Assert.Equal(315, line.transform.GetChild(0).localEulerAngles.z, 1);
        Assert.Equal(26.6f, line.transform.GetChild(1).localEulerAngles.z, 1);
    }

    [Fact]
    public void ALineFallsUpFromLevelEightyOneAndDownWhenReusedBelowIt() {
        PlayLevel(81);
        Stroke((660, 300), (800, 320));
        Assert.Equal(-1, Find("Line(Clone)").GetComponent<Rigidbody2D>().gravityScale);
        Run("click PanelInGame BackMainMenu", "click BtnLevel1 BtnLevelClick");
        Stroke((660, 300), (800, 320));
        // Back on level 1 the line falls down again.
        Assert.Equal(1, Find("Line(Clone)").GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void ACoinIsSavedByLevelAndIndex() {
        PlayLevel(3);
        Run("enter Coin2 Car", "click PanelInGame BackMainMenu", "click BtnLevel3 BtnLevelClick");
        // Entering Coin2 saves only index 2, so Level3_1 stays 0 and Level3_2 becomes 1.
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("Level3_1"), PlayerPrefs.GetInt("Level3_2")));
        Assert.False(Shown("Coin2"));
        // Three stars on level 12 leave level 1's coin 2 in place.
        PlayerPrefs.SetInt("Level12", 3);
        Run("click PanelInGame BackMainMenu", "click BtnLevel1 BtnLevelClick");
        Assert.True(Shown("Coin2"));
    }
}
