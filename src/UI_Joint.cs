/*
 * Shows the stage number's ones digit as a sprite; for example, stage 12 selects "stage_num_02".
 */
using UnityEngine;

public class UI_Joint : MonoBehaviour {
    public GameObject obj;

    public UISprite st_num_01;

    public void Init () {
        int one_place = SingletonMonoBehaviour<GameManager>.Instance.stage_num % 10;

        st_num_01.spriteName = "stage_num_0" + one_place;
    }

}
