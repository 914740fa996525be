/*
 * Runs a night: it invokes nightBreak, waits frame by frame until Weather sets nightChangeDone,
 * then invokes dayBreak.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class TurnSystem : MonoBehaviour
{
    public UnityEvent nightBreak;
    public UnityEvent dayBreak;

    private int day;
    public TextMeshProUGUI dayText;

    public Weather _weather;

    private void Awake()
    {
        // day starts at 0, so the first call shows Day: 1, and each later call adds one.
        ChangeDayText();
    }


    public void StartNight()
    {
        StartCoroutine(Night());
    }

    //Start and End of Night
    IEnumerator Night()
    {
        nightBreak.Invoke();
        // The flag is cleared after nightBreak handlers have run, so only a change made on a later
        // frame ends the wait.
        _weather.nightChangeDone = false;
        while (true)
        {
            if (_weather.nightChangeDone) break;
            yield return null;
        }

        Debug.Log("test");

        dayBreak.Invoke();
    }

    public void ChangeDayText()
    {
        day++;
        dayText.text = "Day: " + day.ToString();
    }
}
