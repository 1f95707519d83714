/*
 * Holds the play speed and a session log. Opening the menu sets the slider to the stored speed and
 * prints the last 15 log entries; changing speed saves at once unless a battle is showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : BasicMenu
{
    public float playSpeed = 0.5f;
    public Slider playSpeedSlider;
    public Text logText;
    public List<string> logEntries = new List<string>();

    public override void ShowMenu()
    {
        base.ShowMenu();

        playSpeedSlider.value = playSpeed;
        string log = "";
        // With 40 entries this starts at index 25; with fewer than 15 it starts at 0.
        for (int i = Mathf.Max(0, logEntries.Count - 15); i < logEntries.Count; i++)
        {
            log += logEntries[i] + "\n";
        }
        logText.text = log;
    }

    public void SetPlaySpeed(float speed)
    {
        playSpeed = speed;
        playSpeedSlider.value = speed;
        //mid-battle the run is saved when the battle ends
        if (!MenuControl.Instance.battleMenu.gameObject.activeInHierarchy)
        {
            MenuControl.Instance.dataControl.SaveData();
        }
    }

    public void LogEntry(string entry)
    {
        logEntries.Add(entry);
    }
}
