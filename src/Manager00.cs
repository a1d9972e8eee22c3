/*
 * Drives a stage scene on top of GameManager. Awake finds the fade components on the top and
 * bottom toolbars and initialises both. Start waits for the base start-up, runs a fade sequence,
 * then turns on the screen and the move buttons. The event and button overrides hand control
 * straight to the base class. The public test methods connect scene objects to the base item,
 * upscreen and text helpers, and ClearTest starts the base StageClear coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager00 : GameManager
{
    #region [Set private instance]
    private UI_Fade top_fade;
    private UI_Fade bottom_fade;
    #endregion
    #region [Prefab]
    public GameObject dummy;
    #endregion
    #region [SET INSTANCE]
    protected override void Awake()
    {
        base.Awake();
        top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
        bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();
        #region [Set fade early]
        // Initialising in Awake means both fades are set before Start begins fading them.
        top_fade.Init(0);
        bottom_fade.Init(0);
        #endregion
    }
    #endregion
    #region [MonoBehaviour]
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        //fade
        yield return StartCoroutine(ui.top_fade.FadeOut(2f, 1f));
        // Not yielded, so the top and bottom fades run together and Start waits only for the
        // bottom one.
        StartCoroutine(top_fade.FadeIn(1f, 0f));
        yield return StartCoroutine(bottom_fade.FadeIn(1f, 0f));

        ScreenActive(true);

        // Move buttons appear only after the fades have finished.
        ui.tool.move.obj.SetActive(true);
    }
    #endregion
    #region [Event]
    protected override void StageUpdate()
    {
        base.StageUpdate();
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
    }
    #endregion
    #region [Button Behaviour]
    public override void TapBtnAction()
    {
        base.TapBtnAction();
        #region [btn_gimmic]
        switch (ui.text.text_gimmic)
        {
            case "":

                break;

            default:
                break;
        }
        #endregion
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }
    #endregion
    #region [EVENT]
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        switch (screen_num)
        {
            case 0:

                break;
            case 1:

                break;
            default:
                break;
        }
    }
    #endregion
    #region [Method]
    public void GetTest()
    {
        dummy.SetActive(false);
        // Adds the item, then closes any open upscreen before showing the item in it.
        ItemGet("item_dummy_01", true);
        UpscreenClose();
        UpscreenShow("item_dummy_01", "item");
        TextShow("Common", 4);
    }

    public void UseTest()
    {
        // Use succeeds only when the item is held; otherwise entry 0 of the Common text is shown.
        if (item.item_state.Contains("item_dummy_01"))
        {
            ItemUse("item_dummy_01");
            UpscreenShow("item_dummy_01", "upscreen");
            TextShow("Common", 6);
        }
        else
        {
            TextShow("Common", 0);
        }
    }

    public void InputAction01()
    {

    }

    public void InputClear01()
    {

    }

    public void InputFaild01()
    {

    }

    public void ClearTest()
    {
        StartCoroutine(StageClear());
    }
    #endregion
}
