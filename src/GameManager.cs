/*
 * Persistent clock that turns frame time into game time and carries seconds into minutes, hours,
 * days, seasons and years, firing a TickEvent at each boundary with the new value and the number
 * of units that passed. A coroutine helper waits a span measured in game seconds, so it follows
 * the game speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;
    public GameConfig config;

    public int year;
    public TickEvent onMinuteTick;
    public TickEvent onHourTick;
    public TickEvent onDayTick;
    public TickEvent onSeasonTick;
    public TickEvent onYearTick;

    public float secondsDelta = 0;
    public int seconds = 0;
    public int minutes = 0;
    public int hours = 12;
    /// <summary>
    /// Starts at 1, but after a rollover the modulo keeps it between 0 and daysInSeason minus 1;
    /// seasons likewise run 0 to 3.
    /// </summary>
    public int days = 1;
    public int seasons = 1;
    public int years = 1400;
    public int daysInSeason = 30;

    /// <summary>
    /// One real second is 384 game seconds (6.4 minutes), so at speed 1 a game day takes 225 real
    /// seconds.
    /// </summary>
    public float realTimeMultiplier = 384;
    public float gameSpeedMultiplier = 1;

    void Awake ()
	{
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy (gameObject);

        onMinuteTick = new TickEvent();
        onHourTick = new TickEvent();
        onDayTick = new TickEvent();
        onSeasonTick = new TickEvent();
        onYearTick = new TickEvent();

        DontDestroyOnLoad (gameObject);
        DontDestroyOnLoad (instance);
    }

    public float GetGameTimeSecondsDelta()
    {
        return Time.deltaTime * realTimeMultiplier * gameSpeedMultiplier;
    }

    public void Update()
    {
        secondsDelta += GetGameTimeSecondsDelta();

        // Only whole seconds move over and the fraction is kept, e.g. 6.4 adds 6 seconds and
        // leaves 0.4.
        if (secondsDelta >= 1)
        {
            seconds += (int)secondsDelta;
            secondsDelta = secondsDelta % 1;
        }

        // One frame may cover several units; dividing carries all of them at once, and the counts
        // passed to the events say how many passed.
        if (seconds >= 60)
        {
            int minFromS = seconds / 60;
            seconds = seconds % 60;
            minutes += minFromS;
            if (minutes >= 60)
            {
                int hFromM = minutes / 60;
                minutes = minutes % 60;
                hours += hFromM;
				if (hours >= 24)
                {
                    int dFromH = hours / 24;
                    hours = hours % 24;
                    days += dFromH;
                    if (days >= daysInSeason)
                    {
                        int seasonsFromD = days / daysInSeason;
                        days = days % daysInSeason;
                        seasons += seasonsFromD;
                        if (seasons >= 4)
                        {
                            int yearsFromSeasons = seasons / 4;
                            seasons = seasons % 4;
                            years += yearsFromSeasons;
                            // Events fire from the largest unit to the smallest: year, then
                            // season, day, hour and minute.
                            onYearTick.Invoke(years, yearsFromSeasons);
                        }
                        onSeasonTick.Invoke(seasons, seasonsFromD);
					}
					onDayTick.Invoke(days, dFromH);
				}
				onHourTick.Invoke(hours, hFromM);
            }
			onMinuteTick.Invoke(minutes, minFromS);
        }
    }

    /// <summary>
    /// Yields once a frame until the given game seconds have passed; at speed 1 a wait of 384 takes
    /// about one real second, and a game speed of 0 never ends it.
    /// </summary>
    public IEnumerator WaitForSecondsWithRespectToGameSpeed(float time)
    {
        float elapsed = 0;
        while (elapsed < time)
        {
            elapsed += GetGameTimeSecondsDelta();
            yield return 0;
        }
    }

    // Use this for initialization
	void Start ()
	{

	}
	void OnDisable ()
	{

	}
}
