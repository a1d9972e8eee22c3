using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Stage05 (Manager05): the cage for boy 03 (who gives the case), the fishing case and its keypad
    /// (rod 01), rod 01 with the case (rod 02) for boy 01, and the sliding puzzle, on the common rig.
    /// Rooms: 0 boy 03 and the dummy cage he holds once given; 2 the cage; 3 the puzzle and the far
    /// view of the fishing case; 4 boy 02 and the fishing case; 6 boy 01 at the water.
    /// </summary>
    public static class Stage05
    {
        /// <summary>The keypad's code (scene data).</summary>
        public const string CODE = "4213";

        /// <summary>The puzzle's starting sprites by slot (St05_Puzzle's puzzle_state).</summary>
        static readonly int[] puzzle_start = { 0, 3, 4, 1, 6, 2, 5 };

        public static void Build()
        {
            Rig r = Rig.Build<Manager05>();
            Manager05 m = (Manager05)r.gm;

            Transform room0 = r.Room(0).transform;
            Rig.Thing("St05_Boy_03", room0, -150, 0, null, 240, 420);
            m.st05_cage_dummy = Rig.Make("St05_Cage_Dummy", room0, 150, -150, 0, false);
            m.st05_cage = Rig.Thing("St05_Cage", r.Room(2).transform, 0, -200);
            Rig.Thing("St05_Puzzle", r.Room(3).transform, -200, 100, null, 240, 240);
            Transform room4 = r.Room(4).transform;
            Rig.Thing("St05_Boy_02", room4, -380, 0, null, 160, 420);
            // The fishing case is drawn twice: in room 4 and, far off, in room 3 (room 4's close view).
            m.sc04_fishing = new[]
            {
                Rig.Thing("Sc04_Fishing", room4, 330, -350),
                Rig.Thing("Sc04_Fishing", r.Room(3).transform, 250, -250, null, 100, 100),
            };
            Rig.Thing("St05_Boy_01", r.Room(6).transform, 0, 0, null, 240, 420);

            // Item close-ups: the case's lock opens the keypad; each rod picture combines with the other item.
            r.CloseUp("item_cage_01");
            Rig.Thing("St05_Input_02", r.CloseUp("item_fishingcase_01").transform, 0, 0, null, 200, 200);
            Rig.Thing("Up_Fishing_01", r.CloseUp("item_fishing_01").transform, 0, 0, null, 500, 400);
            Rig.Thing("Up_Case_01", r.CloseUp("item_case_01").transform, 0, 0, null, 500, 400);
            r.CloseUp("item_fishing_02");

            BuildKeypad(r, m);
            BuildPuzzle(r, m);

            r.Item("item_cage_01", "item_cage_01 description");
            r.Item("item_fishingcase_01", "item_fishingcase_01 description");
            r.Item("item_fishing_01", "item_fishing_01 description");
            r.Item("item_case_01", "item_case_01 description");
            r.Item("item_fishing_02", "item_fishing_02 description");
            r.Texts(
                Rig.Text("Intro", "0"),
                Rig.Text("Stage", "0", "2", "4", "6", "8", "10", "12", "14"),
                Rig.Text("Event_01", "0:get_case"),
                Rig.Text("Item", "0", "2", "4", "6"),
                Rig.Text("Target", "0"),
                Rig.Text("Common", "4"),
                Rig.Text("Clear", "0"));
        }

        /// <summary>The fishing case's keypad close-up: ten keys (3D, each flashes its sprite) calling InputAction02(n).</summary>
        static void BuildKeypad(Rig r, Manager05 m)
        {
            GameObject pad = r.CloseUp("St05_Input_02");
            m.st05_input_02 = pad.AddComponent<St05_Input_02>();
            m.st05_input_02.answer_text = CODE;
            Rig.Event(m.st05_input_02, "clear").AddListener(m.InputClear02);
            Rig.Event(m.st05_input_02, "faild").AddListener(m.InputFaild02);
            // Clear of room 4's objects: after a wrong code FaildAction's EventMode(false) leaves the
            // screen blocker off while the keypad is still open.
            m.st05_input_btns = Rig.Keys(pad.transform, "St05_Key_", 190, 330, 0, m.InputAction02);
        }

        /// <summary>
        /// The sliding puzzle close-up (and the light): slot 0 above slot 3, slots 1 2 3 over 4 5 6.
        /// Each tile is a SpriteController with a 3D collider calling PuzzleMove(slot); at the start only
        /// the tile next to the gap (slot 3) takes taps.
        /// </summary>
        static void BuildPuzzle(Rig r, Manager05 m)
        {
            GameObject up = r.CloseUp("St05_Puzzle");
            St05_Puzzle puzzle = up.AddComponent<St05_Puzzle>();
            Rig.Event(puzzle, "Clear").AddListener(m.PuzzleClear);
            List<Sprite> sprites = new List<Sprite>();
            for (int i = 0; i < 7; i++) sprites.Add(Rig.Sprite("st05_puzzle_" + i));
            puzzle.puzzle_sprite = new SpriteController[7];
            for (int i = 0; i < 7; i++)
            {
                int n = i;
                float x = i == 0 ? 220 : -220 + 220 * ((i - 1) % 3), y = i == 0 ? 330 : (i < 4 ? 110 : -110);
                GameObject tile = Rig.Thing("St05_Tile_" + n, up.transform, x, y, () => puzzle.PuzzleMove(n), 200, 200);
                tile.GetComponent<Collider>().enabled = n == 3;
                SpriteController s = tile.AddComponent<SpriteController>();
                s.sprites = sprites;
                SpriteRenderer sr = tile.GetComponent<SpriteRenderer>();
                sr.sprite = sprites[puzzle_start[n]];
                Rig.Set(s, "unity_sprite", sr);
                puzzle.puzzle_sprite[n] = s;
            }
            Rig.Thing("St05_Light", up.transform, -220, 330, null, 180, 180);
        }
    }
}
