using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Stage01 (Manager01): the gloves pull the grass off the mark, whose code opens the dial lock on
    /// the box in the tree; the box holds the pass, which the boy takes (clear on the back after).
    /// Stage 1 has no arrows: from room 0 the moves reach rooms 3 and 4, and room 3's centre room 2.
    /// </summary>
    public static class Stage01
    {
        /// <summary>The dial lock's code (the mark under the grass shows it).</summary>
        public const string CODE = "312";
        public const int DIALS = 3, FACES = 4;

        public static void Build()
        {
            Rig r = Rig.Build<Manager01>();
            Manager01 m = (Manager01)r.gm;
            Transform room2 = r.Room(2).transform, room3 = r.Room(3).transform, room4 = r.Room(4).transform;

            // Room 2: the rock, and the grass over the mark (the rock talks while the grass stands).
            Rig.Thing("Sc02_Rock", room2, -250, -200);
            m.st01_mark = Rig.Thing("Sc02_Mark", room2, 200, -200);
            m.st01_mark.AddComponent<SpriteRenderer>().sprite = Rig.Sprite("st01_mark_" + CODE);
            m.st01_mark.SetActive(false);
            GameObject grass = Rig.Thing("St01_Grass", room2, 200, -200, null, 300, 250);
            grass.transform.localPosition += new Vector3(0, 0, -0.5f);
            m.st01_grass = Rig.SpriteAlpha(grass, 1, 0, 2f);

            // Room 3: the boy who wants the pass, and the tree (its close-up holds the box and its lock).
            Rig.Thing("St01_Boy", room3, 250, -100, null, 200, 400);
            Rig.Thing("Sc03_Tree", room3, -250, 0, null, 300, 500);

            // Room 4: the pair of gloves, and the common box and book.
            m.st01_glove = new[] { Rig.Thing("St01_Glove", room4, -100, -300, null, 120, 120), Rig.Thing("St01_Glove", room4, 60, -300, null, 120, 120) };
            Rig.Thing("Sc04_Box", room4, -250, 100);
            Rig.Thing("Sc04_Book", room4, 250, 100);

            // The tree close-up: the box (opens the common Sc03_Box close-up) and the dial lock on it.
            GameObject tree = r.CloseUp("Sc03_Tree");
            Rig.Thing("Sc03_Box", tree.transform, 0, 250, null, 400, 300);
            m.st01_input_obj = Rig.Thing("St01_Input", tree.transform, 0, -200, null, 700, 300);
            m.st01_input = m.st01_input_obj.AddComponent<St01_Input>();
            m.st01_input_btns = new GameObject[DIALS];
            var faces = new List<Sprite>();
            for (int f = 0; f < FACES; f++) faces.Add(Rig.Sprite("st01_input_" + f));
            var dials = new SpriteController[DIALS];
            for (int i = 0; i < DIALS; i++)
            {
                int n = i;
                GameObject dial = Rig.Thing("St01_Input_0" + (i + 1), m.st01_input_obj.transform, -220 + 220 * i, 0, () => m.InputAction01(n), 180, 180);
                dial.transform.localPosition += new Vector3(0, 0, -0.5f);
                dials[i] = dial.AddComponent<SpriteController>();
                Rig.Set(dials[i], "unity_sprite", dial.GetComponent<SpriteRenderer>());
                dials[i].sprites = faces;
                dial.GetComponent<SpriteRenderer>().sprite = faces[0];
                m.st01_input_btns[i] = dial;
            }
            St01_Input lock01 = m.st01_input;
            Rig.Set(lock01, "mode", St01_Input.Mode.Sprite);
            Rig.Set(lock01, "input_objs", m.st01_input_btns);
            Rig.Set(lock01, "change_sprt", dials);
            lock01.answer_text = CODE;
            lock01.input_max = FACES;
            lock01.autocheck = false;   // Manager01 checks 0.5 s after the last turn
            Rig.Event(lock01, "clear").AddListener(m.InputClear01);
            Rig.Event(lock01, "faild").AddListener(m.InputFaild01);

            // The box stays shut until the lock opens; the pass lies in the opened box.
            r.up.sc03_box_open[1].GetComponent<Collider>().enabled = false;
            m.st01_pass = Rig.Thing("St01_Pass", r.up.sc03_box_open[0].transform, 0, 0, null, 200, 120);
            m.st01_pass.transform.localPosition += new Vector3(0, 0, -0.5f);

            r.CloseUp("item_glove_01");
            r.CloseUp("item_pass_01");
            r.Item("item_glove_01", "item_glove_01 description");
            r.Item("item_pass_01", "item_pass_01 description");
            r.Texts(
                Rig.Text("Intro", "0"),
                Rig.Text("Item", "0", "2"),
                Rig.Text("Stage", "0", "2", "4"),
                Rig.Text("Target", "0"),
                Rig.Text("Common", "2"),
                Rig.Text("Clear", "0"));
        }
    }
}
