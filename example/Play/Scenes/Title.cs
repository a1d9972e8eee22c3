/*
 * Builds the title scene on the common rig and hands its parts to TitleManager: the promoted-app
 * frame with its NGUIActPackage, the fading title and button frames, and four buttons. Start and
 * select switch scenes through the rig's button helper; report goes to a Review component; policy
 * and close go to TitleManager.
 */
using UnityEngine;

namespace Play
{
    /// <summary>Title: the promoted-app frame (NGUIActPackage and its web view), the title tweens and buttons.</summary>
    public static class Title
    {
        public static void Build()
        {
            Rig r = Rig.Build<TitleManager>(false);
            TitleManager m = (TitleManager)r.gm;
            Transform root = r.ui_root.transform;

            // The promoted-app frame: the web view is fitted to the sprite's collider; its close button.
            GameObject pack = Rig.Make("ActPackage", root, Rig.CX, Rig.H / 2, -40);
            GameObject frame = Rig.Make("ActFrame", pack.transform);
            GameObject sprite = Rig.Make("ActSprite", frame.transform);
            sprite.AddComponent<BoxCollider2D>().size = new Vector2(900, 1300);
            Rig.Button("BtnActClose", frame.transform, 400, 750, () => m.ActPackageClose());
            m.actpackage = pack.AddComponent<NGUIActPackage>();
            Rig.Set(m.actpackage, "frame", frame);
            Rig.Set(m.actpackage, "sprite", sprite.AddComponent<UI2DSprite>());
            m.adescapebanner = Rig.Make("AdEscapeBanner", root).AddComponent<AdEscapeBanner>();

            // The title and its two button frames fade in; the buttons take presses after.
            m.title_frame = Rig.Alpha(Rig.Make("TitleFrame", root, Rig.CX, 1400, -20), 0, 1);
            GameObject frame_a = Rig.Make("BtnFrameA", root, Rig.CX, 900, -20);
            GameObject frame_b = Rig.Make("BtnFrameB", root, Rig.CX, 700, -20);
            m.btn_frame_a = Rig.Alpha(frame_a, 0, 1, 0.5f);
            m.btn_frame_b = Rig.Alpha(frame_b, 0, 1, 0.5f);
            m.btn_start = Rig.Button("BtnStart", frame_a.transform, 0, 0, () => r.btn.BtnScene("Start"), 500);
            m.btn_select = Rig.Button("BtnSelect", frame_b.transform, 0, 0, () => r.btn.BtnScene("Select"), 500);
            // The report button is made with no handler; its press is wired through Rig.OnPress
            // once Review is added.
            m.btn_report = Rig.Button("BtnReport", root, 300, 400, null, 300, 140, -21);
            Review review = m.btn_report.AddComponent<Review>();
            Rig.OnPress(m.btn_report, () => review.PreReport());
            m.btn_policy = Rig.Button("BtnPolicy", root, 780, 400, () => m.BtnPolicy(), 300, 140, -21);
            // The policy button starts inactive, yet its collider is still turned off by the loop
            // below.
            m.btn_policy.SetActive(false);
            // Every button needs a Collider2D here, or GetComponent returns null and this throws.
            foreach (GameObject b in new[] { m.btn_start, m.btn_select, m.btn_report, m.btn_policy })
                b.GetComponent<Collider2D>().enabled = false;
        }
    }
}
