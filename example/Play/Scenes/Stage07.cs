using UnityEngine;

namespace Play
{
    /// <summary>
    /// Stage07 (Manager07) on the common rig: five marbles (two from boys in rooms 0 and 5, three
    /// lying in rooms 1, 2 and 6, the last behind the boy who steps aside once the memo in room 7 is
    /// read), the first box in room 3 (marbles 1 to 5, left to right), the second box in its place
    /// (3, 2, 1, 4, 5), then the ending talk and the Ending scene.
    /// </summary>
    public static class Stage07
    {
        public static void Build()
        {
            Rig r = Rig.Build<Manager07>();
            Manager07 m = (Manager07)r.gm;
            Transform room3 = r.Room(3).transform, room6 = r.Room(6).transform;

            // Marbles: the boys hand over 01 and 03; 02, 04 and 05 lie in rooms.
            Rig.Thing("Sc00_Boy_02", r.Room(0).transform, 0, 0, null, 240, 400);
            Rig.Thing("Sc05_Boy_01", r.Room(5).transform, 0, 0, null, 240, 400);
            m.st07_ball_02 = Rig.Thing("St07_Ball_02", r.Room(1).transform, 0, 250, null, 100, 100);
            m.st07_ball_04 = Rig.Thing("St07_Ball_04", r.Room(2).transform, 250, -300, null, 100, 100);
            // Room 6: the boy stands in front of marble 05 until he steps aside (st07_kenta 0 to 1).
            m.st07_ball_05 = Rig.Thing("St07_Ball_05", room6, 0, -100, null, 100, 100);
            m.st07_ball_05.transform.localPosition = new Vector3(0, -100, 1);
            m.st07_kenta = new[] { Rig.Thing("St07_Boy_01", room6, 0, 0, null, 300, 500), Rig.Thing("St07_Boy_01", room6, 300, 0, null, 240, 400) };
            m.st07_kenta[1].SetActive(false);
            Rig.Thing("Sc07_Memo", r.Room(7).transform, 0, -200);
            Rig.Thing("Sc03_Boy_02", room3, -250, 250, null, 240, 400);

            // Room 3, first box (shown once all five marbles are held): a slot shows its marble by
            // its sprite renderer; a tap puts the selected marble in, or takes one back.
            m.st07_input_obj = Rig.Make("St07_Input_Obj", room3, 0, -250, 0, false);
            m.st07_ball_input = new GameObject[5];
            // Second box, in the first one's place: an arm per slot, open (arm 01) or holding its marble (arm 02).
            m.st07_input_obj_02 = Rig.Make("St07_Input_Obj_02", room3, 0, -250, 0, false);
            m.st07_ball_input_02 = new GameObject[5];
            m.st07_ball_obj = new SpriteController[5];
            m.st07_arm_01 = new GameObject[5];
            m.st07_arm_02 = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                int n = i;
                float x = -320 + 160 * i;
                m.st07_ball_input[i] = Rig.Thing("St07_Ball_Input_" + i, m.st07_input_obj.transform, x, 0, () => m.InputAction01(n), 140, 140);
                Marbles(m.st07_ball_input[i]).enabled = false;
                m.st07_ball_input_02[i] = Rig.Thing("St07_Ball_Input_02_" + i, m.st07_input_obj_02.transform, x, 0, () => m.InputAction02(n), 140, 140);
                m.st07_arm_01[i] = Rig.Make("St07_Arm_01_" + i, m.st07_input_obj_02.transform, x, 150);
                m.st07_arm_02[i] = Rig.Make("St07_Arm_02_" + i, m.st07_input_obj_02.transform, x, 150, 0, false);
                GameObject ball = Rig.Make("St07_Ball_Obj_" + i, m.st07_arm_02[i].transform);
                Marbles(ball);
                m.st07_ball_obj[i] = ball.GetComponent<SpriteController>();
            }

            // The ending talk's boy (over the text close-up) and the badge close-up it changes to.
            Transform text_up = r.up.transform.Find("TextUp");
            m.ending_kenta = Rig.Make("Ending_Kenta", text_up, 0, 200, -0.5f, false);
            m.ending_kenta_face = new[]
            {
                Rig.Make("Ending_Kenta_Face_01", m.ending_kenta.transform, 0, 0, 0, false),
                Rig.Make("Ending_Kenta_Face_02", m.ending_kenta.transform, 0, 0, 0, false),
            };
            r.CloseUp("St07_Batch");
            r.CloseUp("Sc07_Memo");
            for (int i = 1; i <= 5; i++)
            {
                r.CloseUp("item_ball_0" + i);
                r.Item("item_ball_0" + i, "item_ball_0" + i + " description");
            }

            r.Texts(
                Rig.Text("Intro", "0"),
                Rig.Text("Stage", "0", "2", "6", "8", "10", "12", "14"),
                Rig.Text("Item_01", "0", "4", "8", "10"),
                Rig.Text("Item_02", "0", "4"),
                Rig.Text("Item_03", "0", "2", "4"),
                Rig.Text("Event_01", "0"),
                Rig.Text("Event_02", "0:re_get"),
                Rig.Text("Hint", "0", "2", "4", "6", "8"),
                Rig.Text("Clear",
                    Rig.Line("Clear 0"), Rig.Gimmick("Clear 1", "face_02"), Rig.Gimmick("Clear 2", "show_batch"),
                    Rig.Gimmick("Clear 3", "show_text"), Rig.Gimmick("Clear 4", "face_01"), Rig.Gimmick("Clear 5", "kenta_off"),
                    Rig.End()));
        }

        /// <summary>A marble's sprite renderer with the five marble sprites (index = marble number - 1).</summary>
        static SpriteRenderer Marbles(GameObject go)
        {
            SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
            SpriteController sc = go.AddComponent<SpriteController>();
            sc.sprites = new System.Collections.Generic.List<Sprite>();
            for (int i = 1; i <= 5; i++) sc.sprites.Add(Rig.Sprite("st07_ball_0" + i));
            sr.sprite = sc.sprites[0];
            Rig.Set(sc, "unity_sprite", sr);
            return sr;
        }
    }
}
