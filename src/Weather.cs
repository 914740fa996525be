using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts the days into seasons and draws each day's weather. Summer doubles crop growth, winter
/// halves the harvest, and rain waters every dry tile.
/// </summary>
public class Weather : MonoBehaviour
{
    public bool nightChangeDone;
    public GridSystem gridSystem;
    public TextMeshProUGUI weatherText;
    public int daysPerSeason = 3;

    private int day;
    private string[] seasons = { "Spring", "Summer", "Autumn", "Winter" };
    private string[] weathers = { "sun", "wind", "rain" };

    void Start()
    {
        NewDay();
    }

    /// <summary>
    /// Hooked to TurnSystem.nightBreak; TurnSystem waits for nightChangeDone before dayBreak.
    /// </summary>
    public void NightChange()
    {
        StartCoroutine(Night());
    }

    IEnumerator Night()
    {
        // Waits before setting the flag, because TurnSystem clears it right after nightBreak.
        yield return new WaitForSeconds(1f);
        day++;
        NewDay();
        nightChangeDone = true;
    }

    void NewDay()
    {
        string season = seasons[day / daysPerSeason % seasons.Length];
        gridSystem.doubleSpeed = season == "Summer";
        gridSystem.halfHarvest = season == "Winter";

        string weather = weathers[Random.Range(0, weathers.Length)];
        if (weather == "rain")
        {
            gridSystem.WaterAll();
        }

        AudioManager audio = AudioManager.instance;
        if (weather == "sun") audio.PlayLoopedBirds(audio.birdWeather); else audio.StopLoopedBirds();
        if (weather == "wind") audio.PlayLoopedWind(audio.windWeather); else audio.StopLoopedWind();
        if (weather == "rain") audio.PlayLoopedRain(audio.rainWeather); else audio.StopLoopedRain();

        weatherText.text = season + ", " + weather;
    }
}
