/*
 * Builds the stage-select screen: seven stage buttons in a three-column grid, each with an off
 * overlay and a hidden clear mark at the same spot, kept by index in the manager's arrays, plus a
 * home button to Title.
 */
using UnityEngine;

namespace Play
{
    /// <summary>Stage select: seven stage buttons with their covers and clear marks, and home.</summary>
    public static class Select
    {
        public static void Build()
        {
            Rig r = Rig.Build<SelectManager>(false);
            SelectManager m = (SelectManager)r.gm;
            Transform root = r.ui_root.transform;
            m.btn_stages = new GameObject[7];
            m.btn_off = new GameObject[7];
            m.clear_marks = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                // Column is i % 3 and row is i / 3; for example, i = 4 gives x 540, y 1200.
                float x = 270 + 270 * (i % 3), y = 1500 - 300 * (i / 3);
                string n = "0" + (i + 1);
                GameObject b = Rig.Button("BtnStage" + n, root, x, y, null, 220, 220, -20);
                // b is declared inside the loop, so each handler passes its own button to
                // BtnStage.
                Rig.OnPress(b, () => m.BtnStage(b));
                b.GetComponent<Collider2D>().enabled = false;
                m.btn_stages[i] = b;
                m.btn_off[i] = Rig.Make("BtnOff" + n, root, x, y, -21);
                m.clear_marks[i] = Rig.Make("ClearMark" + n, root, x, y, -21, false);
            }
            m.btn_home = Rig.Button("BtnHome", root, Rig.CX, 500, () => r.btn.BtnScene("Title"), 300, 140, -20);
        }
    }
}
