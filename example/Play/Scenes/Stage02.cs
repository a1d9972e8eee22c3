using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Stage02 (Manager02) on the common rig. The player starts in room 3 (the intro boy Sc03_Boy_01
    /// leaves there); the arrows lead 3 → 2 → 1 and back, room 0 only opens by Sc01_Move after the
    /// dog (kuso_flg_2). Room 1: the three boys and the dogs; room 4: the showcase with the keypad and
    /// the box of snacks; room 0: the bus stop and the boy of the clear. The baseball game is the
    /// close-up BaseBall; its ball meets the bat, the strike zone and the field zones by Play's touch.
    /// </summary>
    public static class Stage02
    {
        public const string CODE = "2418";

        public static void Build()
        {
            Rig r = Rig.Build<Manager02>();
            Manager02 m = (Manager02)r.gm;
            m.start_location = 3;

            // Room 3: the boy of the intro. Room 0: the bus stop and the boy the clear starts from.
            m.sc03_boy_01 = Rig.Thing("Sc03_Boy_01", r.Room(3).transform, 0, 0);
            Rig.Thing("St02_BusStop", r.Room(0).transform, -200, 0);
            Rig.Thing("St02_Boy", r.Room(0).transform, 200, 0);
            r.CloseUp("Sc00_BusStop");

            // Room 1: the boys; the hungry dog St02_Dog_02 stands over Sc01_Dog_02, which is tappable
            // only once it has eaten; Sc01_Dog_01 comes after the dog event.
            Transform room1 = r.Room(1).transform;
            Rig.Thing("St02_Boy_01", room1, -300, 200);
            Rig.Thing("St02_Boy_02", room1, 0, 200);
            Rig.Thing("St02_Boy_03", room1, 300, 200);
            r.screen.sc01_dog_01.SetActive(false);
            r.screen.sc01_dog_02.SetActive(true);
            r.screen.sc01_dog_02.GetComponent<Collider>().enabled = false;
            m.st02_dog_02 = Rig.Thing("St02_Dog_02", room1, 250, -200);
            // Stage02's dog close-up head is its own (four taps start the dog event).
            r.up.sc01_dog_02[0].name = "St02_DogHead_02";

            // Room 4: the showcase, swapped for Sc04_ShowCase after the baseball game won.
            m.st02_showcase = Rig.Thing("St02_ShowCase", r.Room(4).transform, 0, 0, null, 300, 300);
            m.sc04_showcase = Rig.Thing("Sc04_ShowCase", r.Room(4).transform, 0, 0, null, 300, 300);
            m.sc04_showcase.SetActive(false);
            BuildKeypad(r, m);
            BuildSnacks(r, m);
            BuildBaseBall(r, m);

            // The close-up the code opens after the baseball game (TextShow, not TextUp).
            r.CloseUp("TextShow");

            r.Item("item_snack_01", "item_snack_01 description");
            r.Item("item_snack_02", "item_snack_02 description");
            r.Texts(
                Rig.Text("Intro", "0", "6"),
                Rig.Text("Stage", "0", "2", "6", "8", "10", "12", "14", "16", "18", "20", "22", "24", "26:show_yakiu", "30", "32"),
                Rig.Text("Event_01", "0"),
                Rig.Text("Event_02", "0:change_case"),
                Rig.Text("Event_03", "0"),
                Rig.Text("Event_04", "0", "4"),
                Rig.Text("Common", "2", "4"),
                Rig.Text("Item", "0", "2"),
                Rig.Text("Yakiu", "10", "14"),
                Rig.Text("Clear", "0"));
        }

        /// <summary>The showcase close-up: the keypad St02_Input (digits Key0..Key9) over the box it locks.</summary>
        static void BuildKeypad(Rig r, Manager02 m)
        {
            Transform c = r.CloseUp("Sc04_ShowCase").transform;
            Rig.Thing("Sc04_Box", c, 0, 0, null, 300, 300).transform.localPosition = new Vector3(0, 0, 0.5f);
            m.st02_input_obj = Rig.Thing("St02_Input", c, 0, 0, null, 420, 560);
            m.st02_input = m.st02_input_obj.AddComponent<St02_Input>();
            m.st02_input.answer_text = CODE;
            Rig.Event(m.st02_input, "clear").AddListener(m.InputClear01);
            Rig.Event(m.st02_input, "faild").AddListener(m.InputFaild01);
            m.st02_input_btns = Rig.Keys(m.st02_input_obj.transform, "Key", 130, 195, -0.5f, m.InputAction01);
            // The box stays shut until the keypad opens it.
            r.up.sc04_box_open[1].GetComponent<Collider>().enabled = false;
        }

        /// <summary>In the open box: three snacks to move aside (in order) over the dog snack; the snack close-ups.</summary>
        static void BuildSnacks(Rig r, Manager02 m)
        {
            Transform open = r.up.sc04_box_open[0].transform;
            m.st02_dog_snack = Rig.Thing("St02_DogSnack", open, 0, 0, null, 120, 120);
            m.st02_dog_snack.transform.localPosition = new Vector3(0, 0, -0.05f);
            m.st02_dog_snack.GetComponent<Collider>().enabled = false;
            m.st02_snacks = new GameObject[3];
            m.st02_moved_snack = new[] { new Vector3(-170, 110, -0.1f), new Vector3(170, 110, -0.2f), new Vector3(-170, -110, -0.3f) };
            for (int i = 0; i < 3; i++)
            {
                m.st02_snacks[i] = Rig.Thing("St02_Snack_0" + (i + 1), open, 0, 0, null, 140, 140);
                m.st02_snacks[i].transform.localPosition = new Vector3(0, 0, -0.1f * (i + 1));
                m.st02_snacks[i].GetComponent<Collider>().enabled = i == 0;
            }
            Rig.Thing("Up_Snack_01", r.CloseUp("item_snack_01").transform, 0, 0, null, 300, 300);
            r.CloseUp("item_snack_02");
        }

        /// <summary>
        /// The baseball close-up: ball (UnityPhysicsTrigger for Bat and Strike, UnityPhysicsTrigger2
        /// for the zones a hit rests in), bat, zones, power meter, power and swing buttons, runners,
        /// lamps, judge, game set and score; and the Yes/No prompt that starts it.
        /// </summary>
        static void BuildBaseBall(Rig r, Manager02 m)
        {
            GameObject c = r.CloseUp("BaseBall");
            Transform t = c.transform;
            BaseBall bb = c.AddComponent<BaseBall>();
            m.st02_yakiu = bb;
            bb.clear_point = 3;
            bb.attack_velo = 300;
            bb.ball_velo = 500;

            GameObject ball = Rig.Thing("Ball", t, 0, -150, null, 40, 40);
            bb.ball = ball.AddComponent<Rigidbody>();
            GameObject bat = Rig.Thing("Bat", t, -90, -300, null, 160, 40);
            bb.bat = Rig.Tween<TweenRotation>(bat, 0.15f);
            bb.bat.to = new Vector3(0, 0, 180);
            GameObject strike = Zone("Strike", t, 0, -390);
            var zones = new List<GameObject> { Zone("Hit", t, -300, 150), Zone("2Base", t, -100, 330), Zone("3Base", t, 100, 330), Zone("Homerun", t, 300, 400) };

            UnityPhysicsTrigger t1 = ball.AddComponent<UnityPhysicsTrigger>();
            UnityPhysicsTrigger2 t2 = ball.AddComponent<UnityPhysicsTrigger2>();
            Rig.Set(t1, "target", new List<GameObject> { bat, strike });
            Rig.Set(t2, "target", zones);
            MethodInfo check = typeof(BaseBall).GetMethod("PhysicCheck", BindingFlags.Instance | BindingFlags.NonPublic);
            Rig.Event(t1, "Enter_Event").AddListener(() =>
            {
                // ResetMain put the ball back home, out of the zone it rested in: Unity's physics
                // would send that exit; Play's touch has only enters, so a new bat contact ends it.
                if (t1.object_name == "Bat") t2.object_name = string.Empty;
                check.Invoke(bb, new object[] { t1 });
            });

            bb.power_meter = Rig.Make("PowerMeter", t, 400, -200);
            TweenPosition meter = Rig.Tween<TweenPosition>(bb.power_meter, 1f);
            meter.from = new Vector3(400, -200, 0);
            meter.to = new Vector3(400, 200, 0);
            meter.style = UITweener.Style.Loop;
            bb.btn_power = Pressable(t, "BtnPower", 330, -400, bb.BtnPower);
            bb.btn_swing = Pressable(t, "BtnSwing", -330, -400, bb.BtnSwing);
            bb.btn_swing[0].SetActive(false);

            bb.runner_pos = new[] { new Vector3(150, -150, 0), new Vector3(0, 0, 0), new Vector3(-150, -150, 0), new Vector3(0, -300, 0) };
            bb.runner = new TweenPosition[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject runner = Rig.Make("Runner" + (i + 1), t, 0, -300, -0.2f, false);
                runner.AddComponent<SpriteRenderer>();
                bb.runner[i] = Rig.Tween<TweenPosition>(runner, 0.5f);
            }
            bb.count_strike = new[] { Lamps(t, "CountStrike1", "lamp_off", "lamp_strike"), Lamps(t, "CountStrike2", "lamp_off", "lamp_strike") };
            bb.count_out = new[] { Lamps(t, "CountOut1", "lamp_off", "lamp_out"), Lamps(t, "CountOut2", "lamp_off", "lamp_out") };
            SpriteController judge = Lamps(t, "Judge", "judge_strike", "judge_out", "judge_hit", "judge_homerun");
            bb.text_judge = judge.gameObject;
            Rig.Tween<TweenPosition>(bb.text_judge, 0.3f);
            bb.text_gameset = Rig.Make("GameSet", t, 0, 0, -0.5f, false);
            bb.score_mine = Lamps(t, "Score", "score_0", "score_1", "score_2", "score_3").gameObject;
            Rig.Tween<TweenRotation>(bb.score_mine, 0.3f).style = UITweener.Style.Loop;
            Rig.Event(bb, "Clear").AddListener(m.YakiuClear);
            Rig.Event(bb, "Faild").AddListener(m.YakiuFaild);

            // Play ball? Yes / No, over the event mode's blockers (UI buttons).
            m.st02_base_select = Rig.Make("St02_BaseSelect", r.ui_root.transform, Rig.CX, Rig.CY, -20, false);
            Rig.Button("BtnYes", m.st02_base_select.transform, -200, 0, m.BtnYes, 300);
            Rig.Button("BtnNo", m.st02_base_select.transform, 200, 0, m.BtnNo, 300);
        }

        static GameObject Zone(string name, Transform t, float x, float y)
        {
            GameObject z = Rig.Thing(name, t, x, y, null, 120, 80);
            z.GetComponent<Collider>().isTrigger = true;
            return z;
        }

        /// <summary>A 3D button (the script reads its Collider) and its pressed look.</summary>
        static GameObject[] Pressable(Transform t, string name, float x, float y, UnityEngine.Events.UnityAction call)
        {
            GameObject b = Rig.Thing(name, t, x, y, call, 200, 120);
            b.transform.localPosition += new Vector3(0, 0, -0.5f);
            return new[] { b, Rig.Make(name + "On", t, x, y, -0.6f, false) };
        }

        /// <summary>A SpriteController over the named sprites, showing the first.</summary>
        static SpriteController Lamps(Transform t, string name, params string[] sprites)
        {
            GameObject go = Rig.Make(name, t, 0, 420, -0.1f);
            SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
            SpriteController sc = go.AddComponent<SpriteController>();
            Rig.Set(sc, "unity_sprite", sr);
            sc.sprites = new List<Sprite>();
            foreach (string s in sprites) sc.sprites.Add(Rig.Sprite(s));
            sr.sprite = sc.sprites[0];
            return sc;
        }
    }
}
