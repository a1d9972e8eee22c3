using UnityEngine;

namespace Play
{
    /// <summary>Opening: the story in steps over rooms 0 to 3, then Stage01.</summary>
    public static class Opening
    {
        public static void Build()
        {
            Rig r = Rig.Build<OpeningManager>();
            OpeningManager m = (OpeningManager)r.gm;

            // The boys in room 2 fade out; Kenta shows over the rooms with his faces.
            m.opening_boy_03 = Rig.SpriteAlpha(Rig.Make("Opening_Boy_03", r.Room(2).transform), 1, 0, 1.5f);
            m.opening_kenta = Rig.Make("Opening_Kenta", r.ui_root.transform, Rig.CX, Rig.CY, -4, false);
            m.opening_kenta_face = new[]
            {
                Rig.Make("Opening_Kenta_Face_01", m.opening_kenta.transform, 0, 0, 0, false),
                Rig.Make("Opening_Kenta_Face_02", m.opening_kenta.transform, 0, 0, 0, false),
            };

            // Opening_01's second line carries a colour and a wait tag and a speaker, the third a second speaker.
            r.Texts(
                Rig.Text("Opening_01",
                    Rig.Line("Opening_01 0"),
                    Rig.Line("Opening_01 1 red slow", SelectCharacter.kenta, SelectSituation.Single_Left, ("red", "[ff0000]"), ("slow", "[w0.1]")),
                    Rig.Line("Opening_01 2", SelectCharacter.makoto, SelectSituation.Multi_Right),
                    Rig.End()),
                Rig.Text("Opening_02", "0:kenta_show"),
                Rig.Text("Opening_03", "0", "4", "6"));
        }
    }
}
