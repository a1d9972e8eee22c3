using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Stage03 (Manager03) on the common rig. Kenta waits in room 0 until the intro takes the player
    /// to room 1 (the boy and the water tap Sc01_Water, hidden until the second print is handed over).
    /// Room 2 holds the print (its first visit tells of it), seen from room 3 too; room 3 the
    /// hakase boy and the toggle panel St03_Input_01, room 4 the second panel St03_Input_02. The
    /// toggles sit in close-up St03_Input_01 and show their state there, in close-up St03_Input_02
    /// and on the room panel (St03_Input's Sprite mode). The second print's close-up holds the
    /// written answer and ShowKeyboard, which opens the keyboard (a UIInput and a check button).
    /// </summary>
    public static class Stage03
    {
        public const int TOGGLES = 3, STATES = 4;
        public const string TOGGLE_ANSWER = "130";
        public static readonly string[] KEYBOARD_ANSWERS = { "みず", "water" };

        public static void Build()
        {
            Rig r = Rig.Build<Manager03>();
            Manager03 m = (Manager03)r.gm;
            Transform room0 = r.Room(0).transform, room1 = r.Room(1).transform, room2 = r.Room(2).transform,
                room3 = r.Room(3).transform, room4 = r.Room(4).transform;

            m.st03_kenta_01 = Rig.Make("St03_Kenta_01", room0, 0, 0);
            Rig.Thing("St03_Boy_01", room1, -250, 0, null, 200, 400);
            m.sc01_water = Rig.Thing("Sc01_Water", room1, 250, -150, null, 200, 200);
            m.sc01_water.SetActive(false);
            m.st03_print = new[] { Rig.Thing("St03_Print", room2, 0, -200), Rig.Thing("St03_Print", room3, 300, 350, null, 100, 100) };
            Rig.Thing("St03_Boy_02", room3, -250, 0, null, 200, 400);
            GameObject panel = Rig.Thing("St03_Input_01", room3, 200, -200, null, 300, 200);
            Rig.Thing("St03_Input_02", room4, 0, 0, null, 300, 200);

            // Close-ups: the two panels, the items' views, the water (with the board the clear writes on).
            Transform input01 = r.CloseUp("St03_Input_01").transform, input02 = r.CloseUp("St03_Input_02").transform;
            r.CloseUp("item_board_01");
            r.CloseUp("item_print_01");
            Transform print02 = r.CloseUp("item_print_02").transform;
            m.st03_print_answer = Rig.Make("St03_Print_Answer", print02, 0, 100, -0.5f, false);
            Rig.Thing("ShowKeyboard", print02, 0, -200, null, 400, 150);
            Transform water = r.CloseUp("Sc01_Water").transform;
            m.st03_board = Rig.Make("St03_Board", water, 0, 200, -0.5f, false);
            m.st03_board_text = Rig.SpriteAlpha(Rig.Make("St03_BoardText", m.st03_board.transform), 0, 1, 1.5f);

            // The toggles: tapped in close-up St03_Input_01, mirrored in St03_Input_02 and on the room panel.
            St03_Input input = Rig.Make("St03_Input", input01).AddComponent<St03_Input>();
            m.st03_input = input;
            m.st03_input_btns = new GameObject[TOGGLES];
            var mirror02 = new SpriteController[TOGGLES];
            var mirror03 = new SpriteController[TOGGLES];
            for (int i = 0; i < TOGGLES; i++)
            {
                int n = i;
                float x = -250 + 250 * i;
                m.st03_input_btns[i] = Rig.Thing("St03_Toggle_0" + (i + 1), input01, x, 0, () => m.InputAction01(n), 200, 200);
                Toggle(m.st03_input_btns[i]);
                mirror02[i] = Toggle(Rig.Make("St03_Toggle02_0" + (i + 1), input02, x, 0));
                mirror03[i] = Toggle(Rig.Make("St03_Toggle03_0" + (i + 1), panel.transform, x / 4, 0, -0.5f));
            }
            Rig.Set(input, "mode", St03_Input.Mode.Sprite);
            Rig.Set(input, "input_objs", m.st03_input_btns);
            Rig.Set(input, "change_sprt_02", mirror02);
            Rig.Set(input, "change_sprt_03", mirror03);
            input.answer_text = TOGGLE_ANSWER;
            input.input_max = STATES;
            input.autocheck = false;   // the manager checks 0.5 s after the last press
            Rig.Event(input, "clear").AddListener(m.InputClear01);
            Rig.Event(input, "faild").AddListener(m.InputFaild01);

            // The keyboard: shown over everything by ShowKeyboard; the player types into the input.
            m.st03_keyboard_obj = Rig.Make("St03_Keyboard", r.ui_root.transform, Rig.CX, Rig.CY, -20, false);
            St03_Keyboard kb = m.st03_keyboard_obj.AddComponent<St03_Keyboard>();
            kb.init_text = "Type the answer";
            kb.answer_text = KEYBOARD_ANSWERS;
            kb.input_label = Rig.Make("St03_KeyboardInput", m.st03_keyboard_obj.transform, 0, 200).AddComponent<UILabel>();
            kb.input_label.text = kb.init_text;
            kb.input_label.gameObject.AddComponent<UIInput>();
            Rig.Button("BtnCheck", m.st03_keyboard_obj.transform, 0, -200, kb.TextCheck, 300);
            Rig.Event(kb, "clear").AddListener(m.KeyboardClear01);
            Rig.Event(kb, "faild").AddListener(m.KeyboardFaild01);

            r.Item("item_board_01", "item_board_01 description");
            r.Item("item_print_01", "item_print_01 description");
            r.Item("item_print_02", "item_print_02 description");
            r.Texts(Rig.Text("Intro", "0", "8"), Rig.Text("Target", "0"), Rig.Text("Clear", "0", "6"),
                Rig.Text("Event_01", "0"), Rig.Text("Event_02", "0:get_print_02"), Rig.Text("Event_03", "0"),
                Rig.Text("Stage", "0", "2", "4", "6", "8", "10", "12", "14"), Rig.Text("Item", "0"), Rig.Text("Common", "4", "6"));
        }

        /// <summary>A toggle's face: a SpriteController over one sprite per state.</summary>
        static SpriteController Toggle(GameObject go)
        {
            SpriteController s = go.AddComponent<SpriteController>();
            s.sprites = new List<Sprite>();
            for (int i = 0; i < STATES; i++) s.sprites.Add(Rig.Sprite("st03_toggle_" + i));
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            sr.sprite = s.sprites[0];
            Rig.Set(s, "unity_sprite", sr);
            return s;
        }
    }
}
