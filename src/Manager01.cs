/*
 * Runs stage one on top of GameManager. Awake prepares two fade panels, and Start runs the base
 * startup, fades the screens in and shows the intro. Gimmic sends taps on 3D objects, by name, to
 * item pickup and use handlers: the glove clears the grass and reveals the mark, and the pass at
 * the boy starts ClearEvent. ClearEvent sets clear_flg to 1, and BackBtnAction then finishes the
 * stage. InputAction01 forwards code presses to St01_Input and schedules a delayed answer check,
 * and InputClear01 and InputFaild01 release the locks it sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager01 : GameManager {
	private UI_Fade top_fade;
	private UI_Fade bottom_fade;

    public GameObject[] st01_glove;
    public GameObject st01_pass;
    public TweenAlpha st01_grass;
    public GameObject st01_mark;
    public St01_Input st01_input;
    public GameObject st01_input_obj;
    public GameObject[] st01_input_btns;

    protected override void Awake() {
        base.Awake();

        // These run after base.Awake; Init is called here so Start can fade the panels.
        top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
        bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();

        top_fade.Init();
        bottom_fade.Init();
    }

    protected override IEnumerator Start() {
		yield return StartCoroutine(base.Start());
        
		// サウンド再生
		StageSound(start_location);
        yield return StartCoroutine(ui.top_fade.FadeOut());

        top_fade.gameObject.SetActive(true);
		bottom_fade.gameObject.SetActive(true);

        // Only the bottom fade is awaited, so both panels fade together and Start continues when
        // the bottom one ends.
        StartCoroutine(
			top_fade.FadeIn());
        yield return StartCoroutine(
			bottom_fade.FadeIn());

		AdsBanner(true);

        ScreenActive(true);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Intro");
    }

	// 毎フレーム呼び出し
	protected override void StageUpdate() {
		base.StageUpdate();
	} // StageUpdate

	// ギミック処理
	// ※タップしてもなにもない時はnameがnullで帰ってくる
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
		base.Gimmic(obj3d, obj2d);

		string name3d = string.Empty;
		string name2d = string.Empty;

		if (obj3d != null) {
			name3d = obj3d.name;

			switch (name3d) {
				case "St01_Glove":
					GetGlove();
				break;

				case "St01_Pass":
					GetPass();
				break;

				case "St01_Grass":
					UseGlove();
				break;

				case "St01_Boy":
					UsePass();
				break;

				case "Sc02_Mark":
					TextClose();
				break;

				case "St01_Input":
					TextClose();
				break;

				case "Sc02_Rock":
					// The rock text appears only while the grass collider is still enabled, which
					// means before RemoveGrass.
					if (st01_grass.GetComponent<Collider>().enabled) TextShow("Stage", 0);
				break;

				default:
				break;
			}
		}

		if (obj2d != null) {
			name2d = obj2d.name;

			switch (name2d) {
				default:
				break;
			}
		}

	} // Gimmic

	// タップ反応ボタン
	// ※TapBtn内で呼びだし
	public override void TapBtnAction() {
		base.TapBtnAction();

		switch (ui.text.text_gimmic) {
			default:
			break;
		}

    } // TapBtnAction

	// バック反応ボタン
	// ※BackBtn内で呼びだし
	public override void BackBtnAction() {
		base.BackBtnAction();
		
		// Moving to 2 before starting StageClear keeps a second back press from starting it again.
		if (clear_flg == 1) {
			clear_flg = 2;
			StartCoroutine(StageClear());
		}

    } // BackBtnAction

	// 場所移動演出
	// ※LocateBtn内で呼びだし
	public override void LocationEvent(int screen_num) {
		base.LocationEvent(screen_num);

		switch (screen_num) {
			default:
			break;
		}

	} // LocationEvent

    //----------

    public void GetGlove() {
        st01_glove[0].SetActive(false);
        st01_glove[1].SetActive(false);
        ItemGet("item_glove_01", true);

        UpscreenClose();
        UpscreenShow("item_glove_01", "item");
        TextShow("Item");
    }

    public void GetPass() {
        st01_pass.SetActive(false);
        ItemGet("item_pass_01", true);
        
        UpscreenClose();
        UpscreenShow("item_pass_01", "item");
        TextShow("Item", 2);
    }

    public void UseGlove() {
        // Without the item, a hint text is shown instead.
        if (item.item_state.Contains("item_glove_01")) { 
            ItemUse("item_glove_01");

            StartCoroutine(RemoveGrass());
        }
        else { 
            TextShow("Stage", 4);
        }
    }

    public void UsePass() {
        if (item.item_state.Contains("item_pass_01")) { 
            ItemUse("item_pass_01");

            StartCoroutine(ClearEvent());
        }
        else {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Target");
        }
    }

    /// <summary>
    /// Holds the pending delayed check. Each press stops the previous one, so the answer is checked
    /// 0.5 s after the last press.
    /// </summary>
    IEnumerator invoke_check;
    public void InputAction01(int num) {

        AudioController.Play("input_01");

        if (invoke_check != null) {
            StopCoroutine(invoke_check);
        }
        invoke_check = null;
        invoke_check = CheckInvoke();

        // Both limiters stay set until InputClear01 or InputFaild01 releases them.
        btn.top_limiter = true;
        btn.bottom_limiter = true;
        st01_input.ToggleInput(num);

        StartCoroutine(invoke_check);
    }

    public void InputClear01() {
        btn.top_limiter = false;
        btn.bottom_limiter = false;

        StartCoroutine(OpenLockBox());
    }
    public void InputFaild01() {
        btn.top_limiter = false;
        btn.bottom_limiter = false;
    }

    IEnumerator CheckInvoke() {
        yield return new WaitForSeconds(0.5f);
        st01_input.ToggleCheck();
    }

    IEnumerator RemoveGrass() {
        EventMode(true);

        AudioController.Play("st01_grass");
        // Disabling the collider first keeps the glove from being used twice and ends the rock
        // text in Gimmic.
        st01_grass.GetComponent<Collider>().enabled = false;
        st01_grass.PlayForward();
        yield return new WaitForSeconds(2f);

        EventMode(false);

        TextShow("Stage", 2);
        
        st01_mark.SetActive(true);

    }

    IEnumerator OpenLockBox() {
        EventMode(true);

        AudioController.Play("unlock_01");
        yield return new WaitForSeconds(1f);

        EventMode(false);

        UpscreenClose();
        UpscreenShow("Sc03_Tree", "upscreen");
        TextShow("Common", 2);

        st01_input_obj.SetActive(false);
        // Enabling this collider makes the opened box tappable.
        up_screen.sc03_box_open[1].GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Locks both input halves, hides the movement objects and fades both panels out, then fades
    /// the bottom one back in quickly. Only the bottom limiter is released afterwards.
    /// </summary>
    IEnumerator ClearEvent() {
		btn.top_limiter = true;
		btn.bottom_limiter = true;
		
		clear_flg = 1;
		screen.sc01_move.SetActive(false);
		screen.sc05_move.SetActive(false);
		screen.sc02_move.SetActive(false);
		screen.sc03_move.SetActive(false);
		ScreenActive(false);

		StartCoroutine(top_fade.FadeOut());
		yield return StartCoroutine(bottom_fade.FadeOut());
		yield return StartCoroutine(bottom_fade.FadeIn(0.01f, 0f));

		btn.bottom_limiter = false;
		UpscreenShow("TextUp", "upscreen");
		TextShow("Clear");
	}
}
