/*
 * Runs a chain of delivery missions. startMission shows the mission with a given number, and
 * addRessource pulls the required item from the shop's food stock through ShopScript.Remove.
 * checkMission counts down one day per call, then either moves to the next mission number or loads
 * the scene at build index 1. Missions are found by missionNumber, not by list position.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mission : MonoBehaviour
{
    public TMP_Text missionText;
    public TMP_Text timer;
    public Image completed;
    public int currentMissionNumber;
    public List<Missions> missions;
    private ShopScript shop;

    void Start()
    {
        shop = FindObjectOfType<ShopScript>();
        startMission(currentMissionNumber);
    }

    [System.Serializable]
    public class Missions
    {
        public string text;
        public int missionNumber;
        public int timeLeft;
        public bool isCompleted;
        public int amount;
        public int amountReq;
        public string reqItemID;
    }

    public void startMission(int number)
    {
        Missions mission = missions.Find(i => i.missionNumber == number);
        if (mission == null) return;

        currentMissionNumber = mission.missionNumber;
        missionText.text = $"{mission.text} ({mission.amount}/{mission.amountReq}) {mission.reqItemID}";
        timer.text = $"{mission.timeLeft} days";
    }

    public void checkMission()
    {
        Missions mission = missions.Find(i => i.missionNumber == currentMissionNumber);
        if (mission == null) return;

        // checkMission moves on only once timeLeft reaches 0, and addRessource sets it to 0 on
        // completion, so the next check advances. For example, a completed mission goes from 0 to
        // -1 and the mission numbered currentMissionNumber + 1 starts.
        mission.timeLeft--;
        timer.text = $"{mission.timeLeft} days";

        if (mission.timeLeft <= 0)
        {
            if (mission.isCompleted)
            {
                completed.gameObject.SetActive(false);
                // If no mission has the next number, startMission returns without changing the
                // display, and later calls find no mission.
                currentMissionNumber++;
                startMission(currentMissionNumber);
            }
            else
            {
                SceneManager.LoadScene(1);
            }
        }
    }

    public void addRessource()
    {
        Missions mission = missions.Find(i => i.missionNumber == currentMissionNumber);
        if (mission == null) return;

        // Only the missing part is requested. With amountReq 10, amount 4 and 3 in stock, Remove
        // hands over 3 and amount becomes 7.
        mission.amount += shop.Remove(mission.reqItemID, mission.amountReq - mission.amount);
        missionText.text = $"{mission.text} ({mission.amount}/{mission.amountReq}) {mission.reqItemID}";

        if (mission.amount >= mission.amountReq)
        {
            mission.isCompleted = true;
        }

        if (mission.isCompleted)
        {
            completed.gameObject.SetActive(true);
            mission.timeLeft = 0;
        }
    }
}
