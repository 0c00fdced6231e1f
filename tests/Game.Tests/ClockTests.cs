/*
 * Checks that Engine.Frame advances the game clock, carrying game seconds up through every larger
 * unit and firing each unit's tick event at most once per frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ClockTests
{
    private static GameManager StartClock()
    {
        Engine.Reset();
        GameManager gm = new GameObject("Game Manager").AddComponent<GameManager>();
        // One real second is one game minute.
        gm.realTimeMultiplier = 60;
        return gm;
    }

    [Fact]
    public void SecondsCarryIntoEveryUnitAndEachTickFiresOnce()
    {
        GameManager gm = StartClock();
        gm.minutes = 59;
        gm.hours = 23;
        gm.days = gm.daysInSeason - 1;
        gm.seasons = 3;
        List<string> ticks = new List<string>();
        gm.onMinuteTick.AddListener((v, n) => ticks.Add("minute " + v + " " + n));
        gm.onHourTick.AddListener((v, n) => ticks.Add("hour " + v + " " + n));
        gm.onDayTick.AddListener((v, n) => ticks.Add("day " + v + " " + n));
        gm.onSeasonTick.AddListener((v, n) => ticks.Add("season " + v + " " + n));
        gm.onYearTick.AddListener((v, n) => ticks.Add("year " + v + " " + n));

        // One real second gives 60 game seconds, which rolls 23:59 on the last day of season 3
        // into a new year, and the ticks arrive from the largest unit down.
        Engine.Frame(1f);

        Assert.Equal(new[] { "year 1401 1", "season 0 1", "day 0 1", "hour 0 1", "minute 0 1" }, ticks);
        Assert.Equal((0, 0, 0, 0, 0, 1401), (gm.seconds, gm.minutes, gm.hours, gm.days, gm.seasons, gm.years));

        ticks.Clear();
        Engine.Frame(0.5f);
        Assert.Empty(ticks);
        Assert.Equal(30, gm.seconds);
        // 0.5 s leaves 30 game seconds, and 1.5 s more brings the total to 120, which is two
        // minutes, so one minute tick carries 2 instead of two ticks firing.
        Engine.Frame(1.5f);
        Assert.Equal(new[] { "minute 2 2" }, ticks);
    }

    [Fact]
    public void ClockStandsStillAtSpeedZero()
    {
        GameManager gm = StartClock();
        gm.gameSpeedMultiplier = 0;
        int ticks = 0;
        gm.onMinuteTick.AddListener((v, n) => ticks++);
        for (int i = 0; i < 120; i++)
            Engine.Frame(1f);
        // At speed 0, 120 frames pass no time, so hours stays at 12.
        Assert.Equal((0, 0, 12), (ticks, gm.minutes, gm.hours));
    }
}
