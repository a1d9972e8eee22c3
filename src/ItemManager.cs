/*
 * Tracks a row of item boxes, each with child objects "UseItem", "ItemSelect" and "SelectBlock"
 * for the sprite, highlight and input blocker. InitItem must run first, because it builds the
 * parallel lists that every other method indexes by box number. ItemEnable puts a name in the
 * first empty box, and ItemDisable clears the first box holding it. box_state holds "none" for an
 * empty box. ChangeItemState moves a single highlight and writes item_state as the held name plus
 * "_use" or "_up".
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour {
    public List<GameObject> item_box = new List<GameObject> ();

    public List<UISprite> item_sprite { get; set; }

    List<GameObject> item_select { get; set; }

    List<GameObject> item_blocker { get; set; }

    public List<string> box_state { get; set; }

    public ItemSetting item_setting;

    public string item_state;

    /// <summary>
    /// Index of the box whose item is selected, or -1 when none is.
    /// </summary>
    int pre_item_state = -1;

    /// <summary>
    /// Rebuilds every per-box list, so calling it again drops held items; index i in each list
    /// always refers to item_box[i].
    /// </summary>
    public void InitItem () {
        //ボックス内の変数をリスト化
        item_sprite = new List<UISprite> ();
        item_select = new List<GameObject> ();
        item_blocker = new List<GameObject> ();
        box_state = new List<string> ();
        //box分だけ実行
        for (int i = 0; i < item_box.Count; i++) {
            UISprite sprite = item_box[i].transform.Find ("UseItem").GetComponent<UISprite> ();
            GameObject select = item_box[i].transform.Find ("ItemSelect").gameObject;
            GameObject block = item_box[i].transform.Find ("SelectBlock").gameObject;
            item_sprite.Add (sprite);
            item_select.Add (select);
            item_blocker.Add (block);
            box_state.Add ("none");
            item_sprite[i].enabled = false;
            item_select[i].SetActive (false);
            item_box[i].GetComponent<Collider2D> ().enabled = false;
            this.ItemBtnActive (true);
        }
    }

    /// <summary>
    /// アイテムを使用するときの関数
    /// </summary>
    /// <param name="item_name">アイテム名</param>
    public void ItemEnable (string item_name, bool use = true) {
        //ボックス分だけ実行
        for (int i = 0; i < item_sprite.Count; i++) {
            //ボックスのスプライトが空なら
            if (!item_sprite[i].enabled) {
                // A box is empty when its sprite is disabled. If every box is full, nothing is
                // stored and only the log line runs.
                box_state[i] = item_name;
                item_sprite[i].spriteName = item_name;
                item_sprite[i].enabled = true;
                item_box[i].GetComponent<Collider2D> ().enabled = true;
                // ItemEnable("key") with use true leaves "key" in the box, selected, and
                // item_state "key_use".
                if (use) {
                    ChangeItemState (i, "use");
                }
                //処理終了
                return;
            }
        }
        Debug.Log ("その番号のアイテムはデータに存在しません");
    }

    /// <summary>
    /// Items the disable.
    /// </summary>
    /// <param name="item_name">Item name.</param>
    public void ItemDisable (string item_name) {
        //ボックス分だけ実行
        for (int i = 0; i < box_state.Count; i++) {
            //ボックスとアイテム名が一致なら
            if (box_state[i] == item_name) {
                // Clears the selection, when this box holds it, before box_state is reset, because
                // ChangeItemState still reads the item name from box_state.
                if (pre_item_state == i) ChangeItemState (i, "none");
                // Only the first matching box is cleared, so a name held twice needs two calls.
                box_state[i] = "none";
                item_sprite[i].enabled = false;
                item_box[i].GetComponent<Collider2D> ().enabled = false;
                return;
            }
        }
        Debug.Log ("その番号のアイテムはボックスに存在しません");
    }

    /// <summary>
    /// Changes the state of the item.
    /// </summary>
    /// <param name="box_num">Box number.</param>
    /// <param name="state">State.</param>
    public void ChangeItemState (int box_num, string state = "") {
        // box_num must be a valid box index; this read already throws otherwise.
        Debug.Log (box_state[box_num]);
        // Every highlight is switched off first, so at most one box is highlighted afterwards.
        for (int i = 0; i < item_select.Count; i++) {
            item_select[i].SetActive (false);
        }
        if (state == "none") {
            item_state = string.Empty;
            pre_item_state = -1;
        }
        else if (state == "use") {
            item_state = box_state[box_num] + "_use";
            item_select[box_num].SetActive (true);
            pre_item_state = box_num;
        }
        else if (state == "up") {
            item_state = box_state[box_num] + "_up";
            item_select[box_num].SetActive (true);
            pre_item_state = box_num;
        }
        else if (pre_item_state != box_num) {
            item_state = box_state[box_num] + "_use";
            item_select[box_num].SetActive (true);
            pre_item_state = box_num;
        }
        else if (pre_item_state == box_num && item_state == box_state[box_num] + "_up") {
            item_state = string.Empty;
            pre_item_state = -1;
        }
        else if (pre_item_state == box_num) {
            item_state = box_state[box_num] + "_up";
            item_select[box_num].SetActive (true);
            pre_item_state = box_num;
        }
    }

    /// <summary>
    /// アイテムの使用状態をリセットする
    /// </summary>
    public void ItemStateReset () {
        this.item_state = string.Empty;
        this.pre_item_state = -1;
        for (int i = 0; i < item_select.Count; i++) {
            item_select[i].SetActive (false);
        }
    }

    public void ItemAllReset () {
        ItemStateReset ();
        for (int i = 0; i < box_state.Count; i++) {
            box_state[i] = "none";
            item_sprite[i].enabled = false;
            item_box[i].GetComponent<Collider2D> ().enabled = false;
        }
    }

    public bool ItemHaving (string item_name) {
        for (int i = 0; i < box_state.Count; i++) {
            // Matches by substring, so ItemHaving("key") is also true when a box holds "red_key".
            if (box_state[i].Contains (item_name)) {
                return true;
            }
        }
        return false;
    }

    public void ItemBtnActive (bool active) {
        //Blockerのアクティブ
        for (int i = 0; i < item_blocker.Count; i++) {
            item_blocker[i].SetActive (!active);
        }
    }
}
