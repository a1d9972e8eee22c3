/*
 * Keeps the current screen at a shared centre position and swaps positions on each move.
 * InitScreen must run first, recording settings[0]'s position as that centre.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenManager : MonoBehaviour {
    //アタッチ
    [System.Serializable]
    public class ScreenSetting {
        public GameObject obj;
        public string name;
    }
    public List<ScreenSetting> settings;

    public GameObject blocker;
    public GameObject limiter;

    public GameObject sc01_dog_01;
    public GameObject sc01_dog_02;

    public GameObject sc01_move;
    public GameObject sc02_move;
    public GameObject sc03_move;
    public GameObject sc05_move;

    Vector3 center_pos { get; set; }

    public int now_screen { get; set; }

    public int prev_screen { get; set; }

    public void InitScreen () {
        this.center_pos = settings[0].obj.transform.localPosition;
        this.now_screen = 0;
    }

    public void ScreenMove (int screen_num) {

        prev_screen = now_screen;
        now_screen = screen_num;

        // The target takes the centre and the previous screen takes the target's old spot. For a
        // move from 0 to 2, screen 0 goes to where screen 2 was.
        Vector3 set_pos = settings[now_screen].obj.transform.localPosition;

        settings[prev_screen].obj.transform.localPosition = set_pos;
        settings[now_screen].obj.transform.localPosition = center_pos;
    }

    //場所の名前を出力。
    public string GetLocationName () {
        return settings[now_screen].name;
    }
}
