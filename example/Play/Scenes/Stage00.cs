using UnityEngine;

namespace Play
{
    /// <summary>Stage00, the test stage (Manager00): a dummy item, its use and the clear, on the common rig.</summary>
    public static class Stage00
    {
        public static void Build()
        {
            Rig r = Rig.Build<Manager00>();
            Manager00 m = (Manager00)r.gm;
            // Manager00 never shows the bars (UI Init hid them) until a room move does: the test
            // objects sit in room 3, the first a move (Sc02_Move) reaches.
            Transform room3 = r.Room(3).transform;
            m.dummy = Rig.Thing("Dummy", room3, -250, 250, () => m.GetTest());
            Rig.Thing("UseTest", room3, 250, 250, () => m.UseTest());
            Rig.Thing("ClearTest", room3, 250, -250, () => m.ClearTest());
            // Room objects that open the common close-ups of the same name.
            Rig.Thing("Sc03_Box", room3, -250, -250);
            Rig.Thing("Sc04_Box", r.Room(4).transform, -250, 0);
            Rig.Thing("Sc04_Book", r.Room(4).transform, 250, 0);
            r.CloseUp("item_dummy_01");
            r.Item("item_dummy_01", "item_dummy_01 description");
            r.Texts(Rig.Text("Common", "0", "4", "6"));
        }
    }
}
