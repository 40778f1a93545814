using UnityEngine;
using System;

/// <summary>
/// The finish line's trigger. The player's car entering it while the race runs wins the level, and
/// a race time under the level's stored best time replaces it.
/// </summary>
[Serializable]
public class FinishLine_Script : MonoBehaviour {

    public virtual void OnTriggerEnter (Collider other) {
        if (other.gameObject.name != GameControl.PlayerCar || !PlayerCar_Script.Race || GameGUI.gameOver || GameGUI.gameWin) {
            return;
        }
        GameGUI.gameWin = true;
        PlayerCar_Script.Race = false;
        Time.timeScale = 0;
        // Best times are kept where GameGUI shows them: scene n under Minute(n - 2)/Second(n - 2),
        // for scenes 3 to 6. A stored 0:00 counts as unset.
        if (GameGUI.LevelIndex < 3 || GameGUI.LevelIndex > 6) {
            return;
        }
        string level = (GameGUI.LevelIndex - 2).ToString();
        float best = PlayerPrefs.GetFloat("Minute" + level) * 60 + PlayerPrefs.GetFloat("Second" + level);
        if (best == 0 || GameGUI.timmer < best) {
            PlayerPrefs.SetFloat("Minute" + level, (int)(GameGUI.timmer / 60));
            PlayerPrefs.SetFloat("Second" + level, GameGUI.timmer % 60);
        }
    }
}
