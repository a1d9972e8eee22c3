/*
 * Runs a batting minigame and its scoring. BtnPower freezes a moving power meter and pitches the
 * ball two seconds later, and BtnSwing plays the bat tween. PhysicCheck either applies the hit
 * force on bat contact or judges a strike. After a hit, FixedUpdate waits two seconds and then
 * reads the ball's landing zone through BallCheck. MainCheck shows the verdict, moves runners and
 * adds runs, then either resets for the next pitch or calls GameSet once the run count equals
 * clear_point. runner_now, limit_bat and the strike and out lamps are the state shared across
 * pitches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BaseBall : MonoBehaviour {
    // 変数
	private int[] runner_now = {-1,-1,-1};
	/// <summary>
	/// Set on the first bat contact so only one hit force is applied per pitch; ResetMain clears
	/// it.
	/// </summary>
	private bool limit_bat;
	private bool ball_check = false;
	private float ball_timer;

	public TweenRotation bat;
    public Rigidbody ball;

    public float attack_velo;
	public float ball_velo;
    private int mode_flg;
	public int clear_point;

	public GameObject power_meter;
	public GameObject[] btn_power;
    public GameObject[] btn_swing;

	public TweenPosition[] runner;
	/// <summary>
	/// Holds four points, with the three bases at 0 to 2 and home at 3, as MoveRunner reads
	/// runner_pos[3].
	/// </summary>
	public Vector3[] runner_pos;

	public SpriteController[] count_strike;
	public SpriteController[] count_out;

	public GameObject text_judge;
	public GameObject text_gameset;
    public GameObject score_mine;

	[SerializeField]
	private UnityEvent Clear;

	[SerializeField]
	private UnityEvent Faild;

    public Vector3 ball_pos {
        get; set;
    }

	public Vector3 text_judge_pos {
		get; set;
	}

    private void Start() {
        // Rest positions are captured once so ResetMain and ShowJudge can return the ball and the
        // judge text to them.
        ball_pos = ball.gameObject.transform.localPosition;
		text_judge_pos = text_judge.transform.localPosition;
    }
	
	private void FixedUpdate() {
		if (ball_check) {
			// Adds time only while armed by BallAddForce, giving a hit about two seconds to roll
			// before its zone is judged.
			ball_timer += Time.deltaTime;
			if (ball_timer >= 2.0f) {
				ball_timer = 0f;
				ball_check = false;
				// The trigger's object_name is the zone the ball stopped in; BallCheck turns an
				// empty name into "Out".
				BallCheck(ball.GetComponent<UnityPhysicsTrigger2>());
			}
		}
	}


	/// <summary>
	/// Names matching a case are handled; any other name does nothing and leaves the pitch unreset.
	/// Every hit first calls MoveRunner(true) to put the batter on first. It then makes one extra
	/// advance for "2Base", two for "3Base" and three for "Homerun", checking the score before each
	/// advance so the game ends as soon as clear_point is reached.
	/// </summary>
	IEnumerator MainCheck(string judge) {
		var sprite_ctrl = score_mine.GetComponent<SpriteController>();

		switch (judge) {
			case "Strike":

				AudioController.Play("st02_word");

				yield return StartCoroutine(ShowJudge(0));
				BallCount("Strike");
			break;
			
			case "Out":
				
				AudioController.Play("st02_word");

				yield return StartCoroutine(ShowJudge(1));
				BallCount("Out");
			break;

			case "Hit":
				
				AudioController.Play("st02_word");

				yield return StartCoroutine(ShowJudge(2));
				yield return StartCoroutine(MoveRunner(true));

				// The score sprite's number is the run count. GameSet is started without waiting
				// and this coroutine exits, so ResetMain here is skipped; GameSet calls it itself.
				if (clear_point == sprite_ctrl.GetNowSpriteNum()) {
					StartCoroutine(GameSet(true));
					yield break;
				}

				for (int i = 0; i < count_strike.Length; i++) {
					count_strike[i].ChangeNum(0);
				}

				ResetMain();
			break;
			
			case "2Base":
				
				AudioController.Play("st02_word");

				yield return StartCoroutine(ShowJudge(2));
				yield return StartCoroutine(MoveRunner(true));

				if (clear_point == sprite_ctrl.GetNowSpriteNum()) {
					StartCoroutine(GameSet(true));
					yield break;
				}

				yield return StartCoroutine(MoveRunner());

				if (clear_point == sprite_ctrl.GetNowSpriteNum()) {
					StartCoroutine(GameSet(true));
					yield break;
				}

				for (int i = 0; i < count_strike.Length; i++) {
					count_strike[i].ChangeNum(0);
				}

				ResetMain();
			break;
			
			case "3Base":
				
				AudioController.Play("st02_word");

				yield return StartCoroutine(ShowJudge(2));
				yield return StartCoroutine(MoveRunner(true));

				// With a runner on first, a triple goes like this. MoveRunner(true) puts the
				// runner on second and the batter on first. The first pass moves them to third and
				// second. The second pass scores the runner and leaves the batter on third.
				for (int i = 0; i < 2; i++) {
					if (clear_point == sprite_ctrl.GetNowSpriteNum()) {
						StartCoroutine(GameSet(true));
						yield break;
					}

					yield return StartCoroutine(MoveRunner());
				}

				if (clear_point == sprite_ctrl.GetNowSpriteNum()) {
					StartCoroutine(GameSet(true));
					yield break;
				}

				for (int i = 0; i < count_strike.Length; i++) {
					count_strike[i].ChangeNum(0);
				}

				ResetMain();
			break;
			
			case "Homerun":
				
				AudioController.Play("st02_homerun");

				yield return StartCoroutine(ShowJudge(3));
				yield return StartCoroutine(MoveRunner(true));

				for (int i = 0; i < 3; i++) {
					if (clear_point == sprite_ctrl.GetNowSpriteNum()) {
						StartCoroutine(GameSet(true));
						yield break;
					}

					yield return StartCoroutine(MoveRunner());
				}

				if (clear_point == sprite_ctrl.GetNowSpriteNum()) {
					StartCoroutine(GameSet(true));
					yield break;
				}

				for (int i = 0; i < count_strike.Length; i++) {
					count_strike[i].ChangeNum(0);
				}

				ResetMain();
			break;
		}
	}

	/// <summary>
	/// Bases are walked from third down to first, so each runner moves into a slot already emptied;
	/// walking upward would overwrite the next base before its runner moved. Only the runner on
	/// third can score, so a call adds at most one run. The batter takes the first inactive runner
	/// object, and none is added if all are active.
	/// </summary>
	IEnumerator MoveRunner(bool new_runner = false) {
		int remove_runner = -1;
		for (int i = 2; i >= 0; i--) {
			if (runner_now[i] == -1) continue;

			var runner_num = runner_now[i];
			runner[runner_num].from = runner_pos[i];

			// ホームへ
			if (i == 2) {
				// Runners heading home or leaving home are flipped, and runners going from base to
				// base are not.
				runner[runner_num].GetComponent<SpriteRenderer>().flipX = true;
				runner[runner_num].to = runner_pos[3];
				runner_now[i] = -1;
				remove_runner = runner_num;
			}
			// 次の塁へ
			else {
				runner[runner_num].GetComponent<SpriteRenderer>().flipX = false;
				runner[runner_num].to = runner_pos[i+1];
				runner_now[i] = -1;
				runner_now[i+1] = runner_num;
			}

			runner[runner_num].ResetToBeginning();
			runner[runner_num].PlayForward();
		}

		// ホームから出発
		if (new_runner) { 
			for (int i = 0; i < runner.Length; i++) {
				if (!runner[i].gameObject.activeSelf) {
					runner_now[0] = i;
					runner[i].GetComponent<SpriteRenderer>().flipX = true;
					runner[i].gameObject.SetActive(true);
					runner[i].from = runner_pos[3];
					runner[i].to = runner_pos[0];
					runner[i].ResetToBeginning();
					runner[i].PlayForward();
					break;
				}
			}
		}

		yield return new WaitForSeconds(0.6f);

		if (remove_runner != -1) {
			runner[remove_runner].gameObject.SetActive(false);
			yield return StartCoroutine(AddScore());
		}

	}

	/// <summary>
	/// Called after every non-final outcome to ready the next pitch. It swaps the swing button back
	/// to the power button and restarts the meter tween.
	/// </summary>
	public void ResetMain() {
		limit_bat = false;
		ball.drag = 0f;
		ball.velocity = Vector3.zero;
		ball.gameObject.transform.localPosition = ball_pos;
		
		// OnSwing disables this collider, so it must be re-enabled before the next swing.
		btn_swing[0].GetComponent<Collider>().enabled = true;
		btn_swing[0].SetActive(false);
		btn_power[0].SetActive(true);
		btn_power[0].GetComponent<Collider>().enabled = true;
		
		bat.ResetToBeginning();
		power_meter.GetComponent<TweenPosition>().ResetToBeginning();
		power_meter.GetComponent<TweenPosition>().PlayForward();
	}

	/// <summary>
	/// Zeroes the score, strike and out lamps and hides every runner; runner_now is cleared by
	/// GameSet before this call.
	/// </summary>
	void ResetCount() {
		var sprite_ctrl = score_mine.GetComponent<SpriteController>();
		sprite_ctrl.ChangeNum(0);
		
		for (int i = 0; i < count_strike.Length; i++) {
			count_strike[i].ChangeNum(0);
		}

		for (int i = 0; i < count_out.Length; i++) {
			count_out[i].ChangeNum(0);
		}
		
		// ベースランナー解除
		for (int i = 0; i < runner.Length; i++) {
			runner[i].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// ResetMain restarts the meter, so the meter and the power button collider are frozen
	/// afterwards to block any pitch during the two-second whistle. Only then is Clear or Faild
	/// invoked and all state cleared.
	/// </summary>
	IEnumerator GameSet(bool clear = false) {
		text_gameset.SetActive(true);

		ResetMain();

		power_meter.GetComponent<TweenPosition>().enabled = false;
		power_meter.GetComponent<TweenPosition>().ResetToBeginning();
		btn_power[0].GetComponent<Collider>().enabled = false;

		AudioController.Play("st02_whistle");
		yield return new WaitForSeconds(2f);

		if (clear) {
			Clear.Invoke();
		}
		else {
			Faild.Invoke();
		}

		for (int i = 0; i < runner_now.Length; i++) {
			runner_now[i] = -1;
		}
		
		ResetCount();

		text_gameset.SetActive(false);
	}

	/// <summary>
	/// MainCheck passes 0 for a strike, 1 for an out, 2 for a hit and 3 for a homerun. The text
	/// drops from its rest position to y 0, holds for one second, then moves on to y -2.5, for a
	/// total wait of twice the duration plus one second.
	/// </summary>
	IEnumerator ShowJudge(int num) {
		var tween = text_judge.GetComponent<TweenPosition>();
		float x = text_judge_pos.x;
		float z = text_judge_pos.z;

		text_judge.GetComponent<SpriteController>().ChangeNum(num);

		tween.from = text_judge_pos;
		tween.to = new Vector3( x,0,z );
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(tween.duration + 1f);

		tween.from = text_judge.transform.localPosition;
		tween.to = new Vector3( x,-2.5f,z );
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(tween.duration);
	}

	void BallCount(string ballcount) {
		switch (ballcount) {
			case "Strike":
				// A strike lights the first unlit lamp; with all of them lit, it becomes an out
				// instead.
				for (int i = 0; i < count_strike.Length; i++) {
					if (count_strike[i].GetNowSpriteNum() == 0) {
						count_strike[i].ChangeNum(1);
						ResetMain();
						return;
					}
				}

				// 空きなしなのでアウトへ
				BallCount("Out");
				break;

			case "Out":
				for (int i = 0; i < count_strike.Length; i++) {
					count_strike[i].ChangeNum(0);
				}

				for (int i = 0; i < count_out.Length; i++) {
					if (count_out[i].GetNowSpriteNum() == 0) {
						count_out[i].ChangeNum(1);
						ResetMain();
						return;
					}
				}

				// 空きなしなのでゲームオーバー
				if (count_out[1].GetNowSpriteNum() == 1) {
					StartCoroutine(GameSet());
				}
				break;
			
			default:
				break;
		}
	}

	/// <summary>
	/// The number goes up 0.6 s into the spin. The style is then set to Once so the looping spin
	/// finishes, and Loop is restored afterwards for the next run, about 2.1 s in all.
	/// </summary>
	IEnumerator AddScore() {
		var tween = score_mine.GetComponent<TweenRotation>();
		var sprite_ctrl = score_mine.GetComponent<SpriteController>();

		tween.PlayForward();
		yield return new WaitForSeconds(0.6f);

		sprite_ctrl.ChangeNum(sprite_ctrl.GetNowSpriteNum() + 1);
		yield return new WaitForSeconds(0.9f);

		tween.style = UITweener.Style.Once;
		AudioController.Play("st02_point");
		yield return new WaitForSeconds(0.6f);
		tween.enabled = false;
		tween.style = UITweener.Style.Loop;
		tween.ResetToBeginning();
	}

    private void BallAddForce() {
		if (!limit_bat) {
			// Power is 100 plus ((y minus 0.25) / 3) times attack_velo, using the meter's frozen
			// y: y 1.75 and attack_velo 60 give 130. The sideways force is 10 to 220, negated when
			// the integer Random.Range(0, 2) returns 0.
			AudioController.Play("st02_bat");

			// バットの振る力設定
			float bat_power = 100 + ((power_meter.transform.localPosition.y - 0.25f) / 3) * attack_velo;

			// 角度設定
			float bat_rota = Random.Range(0.1f, 2.2f) * 100;

			// 軌道設定
			if (Random.Range(0, 2) == 0) bat_rota = -1f * bat_rota;

			ball_check = true;
			limit_bat = true;
			// The drag slows the ball so it settles before the two-second zone check.
			ball.drag = 2.5f;
			ball.AddForce(bat_rota, bat_power, 0);

		}
    }

    /// <summary>
    /// A "Bat" name applies the hit force, a "Strike" name judges a strike, and any other name is
    /// ignored.
    /// </summary>
    private void PhysicCheck(UnityPhysicsTrigger obj) {
		var judge = obj.object_name;

		if (judge == "Bat") {
			BallAddForce();
		}
		else if (judge == "Strike") {
			StartCoroutine( MainCheck(judge) );
		}
	}

	/// <summary>
	/// Non-empty names are passed straight through, so zone names must match the cases in
	/// MainCheck.
	/// </summary>
	private void BallCheck(UnityPhysicsTrigger2 obj) {
		var judge = obj.object_name;
		if (judge == string.Empty) {
			StartCoroutine( MainCheck("Out") );
		}
		else {
			StartCoroutine( MainCheck(judge) );
		}
	}

	public void BtnPower() {
		AudioController.Play("st02_point");

		StartCoroutine( OnPower() );
	}

	public void BtnSwing() {
		StartCoroutine( OnSwing() );
	}

    /// <summary>
    /// The meter is stopped here, and its position then sets the swing power in BallAddForce.
    /// </summary>
    IEnumerator OnPower() {
		// 力を固定
		btn_power[1].SetActive(true);
		yield return new WaitForSeconds(0.01f);
		btn_power[1].SetActive(false);
		btn_power[0].SetActive(false);
		btn_swing[0].SetActive(true);
		power_meter.GetComponent<TweenPosition>().enabled = false;

		// 時間差で打ち出す
		yield return new WaitForSeconds(2f);
		AudioController.Play("st02_ball");
		// The pitch is a single downward force scaled by ball_velo.
		ball.AddForce(0, -1f * ball_velo, 0);
    }

    IEnumerator OnSwing() {
		// 仮想ボタンンの処理
		btn_swing[0].GetComponent<Collider>().enabled = false;
        // The collider was disabled just before, so the swing can't be pressed again until
        // ResetMain.
        btn_swing[1].SetActive(true);
		yield return new WaitForSeconds(0.01f);
		btn_swing[1].SetActive(false);
		
		// 即振る
		bat.PlayForward();
	}
}
