using UnityEngine;

namespace Play
{
    /// <summary>Ending: in the bottom UI, the result with its links, the review prompt and the home button.</summary>
    public static class Ending
    {
        public static void Build()
        {
            Rig r = Rig.Build<EndingManager>(false);
            EndingManager m = (EndingManager)r.gm;
            Transform bottom = r.ui.tool.bottom.obj.transform;   // at (540, 250), z -10

            m.result_obj = Rig.Make("Result", bottom, 0, 1000, -10);
            Review review = m.result_obj.AddComponent<Review>();
            Rig.Button("BtnAsobi", m.result_obj.transform, -200, -300, () => review.PreAsobi(), 300);
            Rig.Button("BtnReport", m.result_obj.transform, 200, -300, () => review.PreReport(), 300);
            m.btn_home = Rig.Button("BtnHome", bottom, 0, 450, () => r.btn.BtnScene("Title"), 300, 140, -20);
            m.btn_home.SetActive(false);

            // The review prompt covers the result; its two buttons come 3 s after it.
            m.result_review = Rig.Cover(Rig.Make("ResultReview", bottom, 0, 710, -20, false), true, Rig.W, Rig.H);
            m.btn_frame = new[]
            {
                Rig.Button("BtnReview", bottom, -200, 600, () => review.PreReview(), 300, 140, -21),
                Rig.Button("BtnReviewClose", bottom, 200, 600, () => m.ReviewClose(), 300, 140, -21),
            };
            foreach (GameObject b in m.btn_frame) b.SetActive(false);
        }
    }
}
