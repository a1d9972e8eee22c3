/*
 * Runs the title scene. Awake records the device type and rewinds the tweens. Start either shows
 * the title directly, when the saved "title_events" value is "servercheck", or goes through the ad
 * path. The ad path shows the actpackage web frame only when ads are enabled and EnableDisplay
 * agrees, and closing that frame shows the banner and then the title. ShowTitle stores "title" as
 * the event value, then plays the tweens in order and enables the buttons last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds;
using UnityEngine.SceneManagement;

public class TitleManager : GameManager {

    private ServerCheck server_check;
    //顧問に出す広告
    public NGUIActPackage actpackage;
    public AdEscapeBanner adescapebanner;
    //報酬・EULA表示へ
    public GameObject btn_report;
    public GameObject btn_policy;
    //TweenAlphaの呼び出し
    public TweenAlpha title_frame;
    public TweenAlpha btn_frame_a;
    public TweenAlpha btn_frame_b;
    //ボタンのオン・オフ
    public GameObject btn_start;
    public GameObject btn_select;


    //プライバシーポリシーページのURL
    private string policy_url = "https://escape-app.example/api/template/escape/privacypolicy.html";

    protected override void Awake() {
        base.Awake();
        //端末查定
        CheckDevice();

        // Rewinding lets PlayForward start each tween from its beginning.
        title_frame.ResetToBeginning();
        btn_frame_a.ResetToBeginning();
        btn_frame_b.ResetToBeginning();
    }

    protected override IEnumerator Start() {
        server_check = GetServerCheck();

        if(AdInterstitial.Instance != null) {
            AdInterstitial.Instance.Init();
        }

        // The default "none" also selects the ad path.
        if(PlayerPrefs.GetString("title_events", "none") == "servercheck") {
            BootEvent();
        } else {
            ActAdsEvent();
        }
        yield return StartCoroutine( ui.top_fade.FadeOut( 0.01f, 1f ) );

    }
    /// <summary>
    /// 毎フレーム呼ばれる処理
    /// </summary>
    protected override void StageUpdate() {
        //基底クラスの処理
        base.StageUpdate();
    }
    /// <summary>
    /// タイトル表示を行うコルーチン
    /// </summary>
    public IEnumerator ShowTitle() {
        // A loaded ServerCheck scene has its loading label hidden before the title appears.
        if (server_check != null) {
            server_check.loading_label.SetActive(false);
        }
        // Only "servercheck" skips the ad path, so later title visits go through it.
        PlayerPrefs.SetString("title_events", "title");

        yield return new WaitForSeconds( 1f );
        btn_policy.SetActive( true );
        // BGM再生
        AudioController.PlayMusic( "title" );

        //タイトルフレーム出現
        title_frame.PlayForward();

        //ﾌﾚｰﾑが出終わるまで待つ
        //durationはそのまんま時間 Btnの1と2はフレームと同時
        yield return new WaitForSeconds( title_frame.duration );

        //ボタンフレーム出現
        btn_frame_a.PlayForward();
        btn_frame_b.PlayForward();

        //フレームが出終わるまで待つ
        yield return new WaitForSeconds( btn_frame_a.duration );

        //ボタンの押下可能に変更
        btn_start.GetComponent<Collider2D>().enabled = true;
        btn_select.GetComponent<Collider2D>().enabled = true;
        btn_report.GetComponent<Collider2D>().enabled = true;
        btn_policy.GetComponent<Collider2D>().enabled = true;
    }

    /// <summary>
    /// ActPackの枠を閉じる場合のボタンアクション
    /// </summary>
    public void ActPackageClose() {
        AudioController.Play( "btn_close" );
        adescapebanner.Show();
        actpackage.Close();
        // The actpackage object is deactivated after Close, and the title then plays as on the
        // direct path.
        actpackage.gameObject.SetActive( false );
        StartCoroutine( ShowTitle() );
    }

    public void BtnPolicy() {
        //URLを開く
        Application.OpenURL( policy_url );
    }

    /// <summary>
    /// Direct path that hides the ad frame's object and starts the title.
    /// </summary>
    private void BootEvent() {
        actpackage.gameObject.SetActive( false );
        StartCoroutine( ShowTitle() );
    }
    private void ActAdsEvent() {
        //広告を認証する場合のみ
        //広告を非認証する場合は次へ
        if(AdUtility.IsAd) {
            adescapebanner.Init();
            //発火
            if(actpackage.EnableDisplay()) {
                actpackage.LoadUniWebView();
            } else {
                BootEvent();
            }
        } else {
            BootEvent();
        }
    }
    /// <summary>
    /// 端末情報を確認
    /// </summary>
    private void CheckDevice() {
        // Stores "and_tablet" or "smartphone". Manager07 compares this value before hiding the
        // upper banner.
        if(DeviceInfo.IsTablet) {
            PlayerPrefs.SetString("use_terminal", "and_tablet");
        } else {
            PlayerPrefs.SetString("use_terminal", "smartphone");
        }
    }
    /// <summary>
    /// サーバーチェッカーの取得
    /// </summary>
    /// <returns></returns>
    private ServerCheck GetServerCheck() {
        // Returns the first root object in the loaded ServerCheck scene that has a ServerCheck
        // component. Returns null if the scene is not loaded or no such object exists.
        Scene scene = SceneManager.GetSceneByName("ServerCheck");
        if(scene.isLoaded) {
            //サーバーチェッカーが実行中の場合
            var root_objects = scene.GetRootGameObjects();
            for (int j = 0; j < root_objects.Length; j++) {
                ServerCheck server = root_objects[j].GetComponent<ServerCheck>();
                if (server != null) {
                    return server;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// On success the frame is shown through Display. Otherwise the title starts immediately.
    /// </summary>
    void OnActPackageLoad( bool issucces, string message ) {
        if( issucces ) {
            actpackage.Display();
        } else {
            StartCoroutine( ShowTitle() );
        }
        Debug.Log( issucces );
        Debug.Log( "actpackage------------>" + message );
    }


}
