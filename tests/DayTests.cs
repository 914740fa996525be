/*
 * Plays the farm scene through one or more nights per test and checks what the game shows
 * afterwards: the day, points and timer texts, the season and weather against the grid flags and
 * looping sounds, tile wetness, mission progress, the tutorial's typed lines and the robot sound.
 * Night() clicks Night and waits 1.1 s, and these tests rely on that wait being long enough for
 * the day to turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DayTests : Play
{
    [Fact]
    public void NightRefillsPointsAndStartsTheNextDayOnlyAfterTheWeather()
    {
        Load(2);
        Do("click Tools", "click Hoe", "tap 1 1", "click Night", "wait 0.5");
        Assert.Equal(("Day: 1", "7", "7 days"), (Text("Day"), Text("Points"), Text("Timer")));
        // The extra 0.6 s makes 1.1 s in all, the same wait Night() uses; by then the points are
        // back to 10 and the timer has dropped by one day.
        Do("wait 0.6");
        Assert.Equal(("Day: 2", "10", "6 days"), (Text("Day"), Text("Points"), Text("Timer")));
    }

    [Fact]
    public void SeasonsSetGrowthAndHarvestAndRainWetsTheDrySoil()
    {
        Load(2);
        GridSystem grid = Find<GridSystem>();
        // With both missions delivered, the game runs into the next spring.
        ShopScript shop = Find<ShopScript>();
        shop.AddHarvestedAmount(Wheat, 4);
        Do("click Deliver", "click Tools", "click Hoe", "tap 1 1", "tap 2 2");
        var loops = new System.Collections.Generic.Dictionary<string, string> { ["sun"] = "birds", ["wind"] = "wind", ["rain"] = "rain" };
        bool rained = false;
        for (int day = 2; day <= 13; day++)
        {
            Night();
            if (day == 2)
            {
                // The oat mission only shows after the night that follows the first delivery, so
                // its five are added on day 2.
                shop.AddHarvestedAmount(Find<CropsManager>().crops[1], 5);
                Do("click Deliver");
            }
            string[] weather = Text("Weather").Split(", ");
            // Seasons last three days from day 1: day 5 gives (5 - 1) / 3 = 1, Summer, and day 13
            // gives 4 % 4 = 0, Spring again.
            string season = new[] { "Spring", "Summer", "Autumn", "Winter" }[(day - 1) / 3 % 4];
            Assert.Equal(season, weather[0]);
            Assert.Equal((season == "Summer", season == "Winter"), (grid.doubleSpeed, grid.halfHarvest));
            // Exactly one source may be playing, the loop named for the weather word, such as
            // birds for sun.
            Assert.Equal(new[] { loops[weather[1]] }, PlayerLoop.Active<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
            rained |= weather[1] == "rain";
            // Wetness is latched: before the first rain both tilled tiles stay dry, and from then
            // on they must stay wet every day.
            TileState soil = rained ? TileState.Tilled_WetDirt : TileState.Tilled_DryDirt;
            Assert.Equal((soil, soil), (Tile(1, 1), Tile(2, 2)));
        }
        Assert.True(rained);
    }

    [Fact]
    public void MissionsTakeWhatIsStillNeededThenMoveOnOrEndTheGame()
    {
        Load(2);
        ShopScript shop = Find<ShopScript>();
        shop.AddHarvestedAmount(Wheat, 3);
        Do("click Deliver");
        Assert.Equal(("Send wheat to the village (3/4) Wheat", "0"), (Text("Mission"), Text("WheatFood")));
        // Only one more is needed to reach 4, so one of the three is taken and two stay in
        // storage.
        shop.AddHarvestedAmount(Wheat, 3);
        Do("click Deliver");
        Assert.Equal(("Send wheat to the village (4/4) Wheat", "2"), (Text("Mission"), Text("WheatFood")));
        Assert.True(Shown("Completed"));
        Night();
        Assert.Equal(("Send oat to the village (0/5) Oat", "10 days"), (Text("Mission"), Text("Timer")));
        Assert.False(Shown("Completed"));
        // Ten nights with no oats delivered use up the 10 days, after which a SceneChange is
        // expected.
        for (int day = 0; day < 10; day++) Night();
        Assert.NotNull(Find<SceneChange>());
    }

    [Fact]
    public void TutorialTypesItsLinesAndMovesOnWhenTheCameraHasMoved()
    {
        Load(2);
        Do("wait 1");
        Assert.StartsWith("Welcome to the world", Text("Tutorial"));
        Do("wait 15");
        Assert.Equal("To move around the field, press W, A, S, D.", Text("Tutorial"));
        Do("press D", "wait 1");
        Assert.StartsWith("Look at the top", Text("Tutorial"));

        // Moved during the welcome: the next line starts at once and the cut-off one stops typing.
        Load(2);
        Do("wait 1", "press D", "wait 14");
        Assert.Equal("Look at the top of your screen, that's your Seed Bag. You'll need those to start your journey", Text("Tutorial"));
    }

    [Fact]
    public void RobotSoundIsOneOfTwoAndLoopsStop()
    {
        Load(2);
        AudioManager audio = AudioManager.instance;
        // With the seed set by Load, twenty calls must give both names and no other.
        var played = Enumerable.Range(0, 20).Select(i => { audio.PlayRobotSound(); return audio.sfxSource.lastPlayed.name; });
        Assert.Equal(new[] { "robot1", "robot2" }, played.Distinct().OrderBy(n => n));
        audio.PlayLoopedWind(audio.windWeather);
        Assert.True(audio.windSource.isPlaying && audio.windSource.loop);
        audio.StopLoopedWind();
        Assert.False(audio.windSource.isPlaying);
    }
}
