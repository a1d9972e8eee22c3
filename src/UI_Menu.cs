/*
 * Shows the stage number's ones digit in the menu as UI_Joint does, and MenuChange shows or hides
 * the menu object.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour {

    public GameObject obj;

    public GameObject close;

    //ステージ番号
    public UISprite st_num_01;

    public void Init () {
        int one_place = SingletonMonoBehaviour<GameManager>.Instance.stage_num % 10;

        st_num_01.spriteName = "stage_num_0" + one_place;
    }

    //トグルのオンオフの時にカバーを閉じるように
    public void MenuChange (bool enable) {
        obj.SetActive (enable);
    }

}
