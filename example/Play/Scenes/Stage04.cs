using System.Linq;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Stage04 (Manager04) on the common rig: paper from the note, planes folded (paper close-up, book
    /// pages) and flown at boy 01, scissors and card, boy 02's keyboard, candy, plane 04, last flight.
    /// </summary>
    public static class Stage04
    {
        /// <summary>The keyboard's answers (placeholders, as the texts are).</summary>
        public static readonly string[] Answers = { "sky", "SKY" };

        public static void Build()
        {
            Rig r = Rig.Build<Manager04>();
            Manager04 m = (Manager04)r.gm;
            // Until the first flight only room 0 is open (kuso_flg keeps the move objects as the scene
            // holds them): the Sc02/Sc03 moves start hidden, and the first UpscreenClose after that
            // flight shows them.
            r.screen.sc02_move.SetActive(false);
            r.screen.sc03_move.SetActive(false);

            // Room 0: the flight target boy 01, Mitsuhiro, the note pad (its close-up of the same name
            // holds the tear-off note, the hint sheet and the light: texts shown there need a close-up).
            Transform room0 = r.Room(0).transform;
            Rig.Thing("St04_Boy_01", room0, -250, 150);
            Rig.Thing("S04_Mitsu", room0, 250, 150);
            Rig.Thing("St04_Hint", room0, 0, -250);
            Transform hint = r.CloseUp("St04_Hint").transform;
            GameObject note = Rig.Thing("St04_Up_Note", hint, -200, 0);
            m.st04_paper = Rig.SpriteAlpha(note, 1, 0, 0.5f);
            m.st04_up_hint = Sprites(Rig.Thing("St04_HintTop", hint, 200, 0), "st04_up_hint_0", "st04_up_hint_1");
            Rig.Thing("St04_Light", hint, 0, 300);

            // Room 1: boy 02 (Makoto) and his keyboard; room 2: the scissors.
            Rig.Thing("St04_Boy_02", r.Room(1).transform, 0, 0);
            m.st04_scissors = Rig.Thing("St04_Scissors", r.Room(2).transform, 0, -200);

            // Room 4: the card, boys 03 and 04, the book whose open pages fold planes 02 and 03.
            Transform room4 = r.Room(4).transform;
            m.st04_card = Rig.Thing("St04_Card", room4, -250, -250);
            Rig.Thing("Sc04_Boy_03", room4, -250, 200);
            Rig.Thing("Sc04_Boy_04", room4, 250, 200);
            Rig.Thing("Sc04_Book", room4, 250, -250);
            Transform page = r.up.sc04_book_open[0].transform;
            Front(Rig.Thing("St04_AirPlane_02", page, -120, 0, null, 200, 300));
            Front(Rig.Thing("St04_AirPlane_03", page, 120, 0, null, 200, 300));

            // The road the planes fly along: 0 and 1 for planes 01 to 03, 0 and 2 for plane 04.
            Transform road = r.CloseUp("St04_Road").transform;
            m.st04_fly_plane = Enumerable.Range(0, 3).Select(i => FlyPlane(road, i)).ToArray();

            // Item close-ups; paper and card hold what is tapped in them.
            foreach (string it in new[] { "item_paper_01", "item_scissors_01", "item_card_01", "item_card_02", "item_candy_01",
                "item_airplane_01", "item_airplane_02", "item_airplane_03", "item_airplane_04" })
            {
                r.CloseUp(it);
                r.Item(it, it + " description");
            }
            Transform paper = r.up.transform.Find("item_paper_01"), card = r.up.transform.Find("item_card_01");
            Rig.Thing("Up_Paper_01", paper, 0, 0, null, 400, 400);
            m.st04_up_card = Sprites(Rig.Thing("Up_Card_01", card, 0, 100, null, 400, 250), "st04_up_card_0", "st04_up_card_1");
            for (int i = 1; i <= 4; i++) Rig.Thing("St04_CardText_0" + i, card, -300 + 120 * i, -150, null, 100, 100);

            // The plane select dialog (UI): yes folds the plane, no puts the paper back.
            Transform ui = r.ui_root.transform;
            m.st04_plane_select = Rig.Make("St04_PlaneSelect", ui, Rig.CX, Rig.CY, -20, false);
            Rig.Button("BtnYes", m.st04_plane_select.transform, -200, -200, m.BtnYes, 300);
            Rig.Button("BtnNo", m.st04_plane_select.transform, 200, -200, m.BtnNo, 300);

            // The keyboard (UI): a text field the player types into and the check button.
            m.st04_keyboard_obj = Rig.Make("St04_Keyboard", ui, Rig.CX, Rig.CY, -20, false);
            GameObject field = Rig.Make("St04_Input", m.st04_keyboard_obj.transform, 0, 200);
            UILabel label = field.AddComponent<UILabel>();
            field.AddComponent<UIInput>();
            St03_Keyboard kb = m.st04_keyboard_obj.AddComponent<St03_Keyboard>();
            kb.input_label = label;
            kb.init_text = label.text = "?";
            kb.answer_text = Answers;
            Rig.Event(kb, "clear").AddListener(m.KeyboardClear01);
            Rig.Event(kb, "faild").AddListener(m.KeyboardFaild01);
            Rig.Button("BtnCheck", m.st04_keyboard_obj.transform, 0, -200, kb.TextCheck, 300);

            r.Texts(
                Rig.Text("Intro", "0", "6"),
                Rig.Text("Stage", "0", "2", "4", "6", "8", "10", "12", "14", "16", "18", "20", "22"),
                Rig.Text("Target", "0", "2"),
                Rig.Text("Airplane", "0", "2", "4", "6", "8", "10"),
                Rig.Text("Item", "0", "2", "6", "8"),
                Rig.Text("Event_01", "0"),
                Rig.Text("Event_02", "0"),
                Rig.Text("Event_03", "0"),
                Rig.Text("Event_04", "0:get_candy"),
                Rig.Text("Clear", "0"));
        }

        /// <summary>In front of the close-up object it lies on.</summary>
        static void Front(GameObject go) { go.transform.localPosition += new Vector3(0, 0, -0.5f); }

        /// <summary>A SpriteController showing the first of its sprites.</summary>
        static SpriteController Sprites(GameObject go, params string[] names)
        {
            SpriteController s = go.AddComponent<SpriteController>();
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            Rig.Set(s, "unity_sprite", sr);
            s.sprites = names.Select(Rig.Sprite).ToList();
            sr.sprite = s.sprites[0];
            return s;
        }

        /// <summary>A flying plane: position, scale and rotation tweens (3 s), hidden until it flies.</summary>
        static GameObject FlyPlane(Transform road, int i)
        {
            GameObject p = Rig.Make("St04_FlyPlane_0" + i, road, 0, -300, -0.5f, false);
            p.AddComponent<SpriteRenderer>().sprite = Rig.Sprite(p.name);
            TweenPosition pos = Rig.Tween<TweenPosition>(p, 3f);
            pos.from = new Vector3(0, -300, -0.5f);
            pos.to = new Vector3(-200 + 200 * i, 300, -0.5f);
            Rig.Tween<TweenScale>(p, 3f).to = new Vector3(0.3f, 0.3f, 1);
            Rig.Tween<TweenRotation>(p, 0.5f).to = new Vector3(0, 0, 30);
            return p;
        }
    }
}
