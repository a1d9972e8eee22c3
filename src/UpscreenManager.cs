/*
 * Treats named objects as pop-up screens and keeps the names that have been opened, in order, in
 * up_data. now_up is the last entry and prev_up the one before it. A screen is shown by moving its
 * object to this manager's x and y while keeping its own z. It is hidden by moving it back to the
 * position recorded during setup. InitUpscreen must run first: it creates the history and fills
 * the parallel objects and positions lists through UpscreenSet.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpscreenManager : MonoBehaviour {

    public GameObject blocker;
    public GameObject limiter;

    public GameObject[] sc01_dog_01;
    public GameObject[] sc01_dog_02;
    public GameObject[] sc03_box_open;

    public GameObject[] sc04_box_open;
    public GameObject[] sc04_book_open;

    /// <summary>
    /// Parallel to positions: objects[i] returns to positions[i] when hidden, so the two lists must
    /// be filled together and stay the same length.
    /// </summary>
    public List<GameObject> objects = new List<GameObject>();
    public List<Vector3> positions = new List<Vector3>();

    //_________________________________________________________
    public List<string> up_data { get; private set; }
    public string now_up { get; private set; }
    public string prev_up { get; private set; }

    public void InitUpscreen() {
        now_up = string.Empty;
        prev_up = string.Empty;
        up_data = new List<string>();
        UpscreenSet();
    }
     
    //_________________________________________________________
    public void Show(string upscreen_name) {
        // The first screen in the history leaves prev_up empty.
        if(now_up == string.Empty) {
            UpscreenEnable(upscreen_name);
            up_data.Add(upscreen_name);
            now_up = upscreen_name;
        } else {
            UpscreenDisable(now_up);
            UpscreenEnable(upscreen_name);
            up_data.Add(upscreen_name);
            prev_up = now_up;
            now_up = upscreen_name;
        }
    }

    //_________________________________________________________
    public void Change(string upscreen_name) {
        // Replaces the top of the history in place and leaves prev_up as it is, so Back still
        // returns to the screen shown before the replaced one. Requires at least one entry in
        // up_data.
        UpscreenDisable(now_up);
        UpscreenEnable(upscreen_name);
        up_data[up_data.Count - 1] = upscreen_name;
        now_up = upscreen_name;
    }

    //_________________________________________________________
    public void Back() {
        // Example: with history [A, B, C], now_up C and prev_up B, Back hides C, shows B, leaves
        // [A, B] and sets prev_up to A. A further Back leaves [A] with prev_up empty. On an empty
        // history, RemoveAt receives -1 and throws.
        UpscreenDisable(now_up);
        UpscreenEnable(prev_up);
        up_data.RemoveAt(up_data.Count - 1);
        now_up = prev_up;
        if (up_data.Count > 1) {
            prev_up = up_data[up_data.Count - 2];
        } else {
            prev_up = string.Empty;
        }

    }

    //_________________________________________________________
    public void Close() {
        UpscreenDisable(now_up);
        up_data.Clear();
        now_up = string.Empty;
        prev_up = string.Empty;
    }

    //_________________________________________________________
    private void UpscreenEnable(string screen_name) {
        // Moves only the first object whose name matches. A name with no match, such as an empty
        // prev_up, changes nothing.
        float x = this.gameObject.transform.position.x;
        float y = this.gameObject.transform.position.y;

        for (int i = 0; i < objects.Count; i++) {
            if (screen_name == objects[i].transform.name) {
                float z = objects[i].transform.position.z;
                objects[i].transform.position = new Vector3(x, y, z);
                break;
            }
        }
    }

    //_________________________________________________________
    private void UpscreenDisable(string screen_name) {
        for (int i = 0; i < objects.Count; i++) {
            if(screen_name == objects[i].transform.name) {
                // The restored position is the matched object's world position at the time
                // UpscreenSet ran.
                objects[i].transform.position = positions[i];
                break;
            }
        }
    }

    public void UpscreenSet() {
        // Each direct child becomes a screen, except that "Common" contributes its own children
        // instead of itself, and "Blocker", "Limiter" and "Up Camera" are skipped. Each object's
        // world position at this moment becomes its hidden position.
        List<Transform> HierarchyChild = transform.GetChildrenWithoutGrandchildren<Transform>();
        for (int i = 0; i < HierarchyChild.Count; i++) {
            if (HierarchyChild[i].name == "Common") {
                List<Transform> CommonChild = transform.Find("Common").GetChildrenWithoutGrandchildren<Transform>();
                for (int j = 0; j < CommonChild.Count; j++) {
                    objects.Add(CommonChild[j].gameObject);
                    positions.Add(CommonChild[j].position);
                }
            } else if (HierarchyChild[i].name == "Blocker") {

            } else if (HierarchyChild[i].name == "Limiter") {

            } else if (HierarchyChild[i].name == "Up Camera") {

            } else {
                objects.Add(HierarchyChild[i].gameObject);
                positions.Add(HierarchyChild[i].position);
            }
        }
    }

    public int dog_count_01 { get; set; }
    public int dog_count_02 { get; set; }
}
