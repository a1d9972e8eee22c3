/*
 * Shows an ad frame whose web view covers a sprite's on-screen area. Awake reads a display rate
 * and a package name from PlayerPrefs and adds the install-check and WebViewObject components.
 * EnableDisplay decides whether the ad appears. When it does, the web view margins are fitted to
 * the sprite collider's bounds and a server URL is loaded, and a successful load sets isinit.
 * Display and Close then toggle both frame and web view through ViewStat, and both refuse to act
 * until isinit is true.
 */
using System.Text;
using UnityEngine;
using System;
using AdExtension;

public class NGUIActPackage : MonoBehaviour
{
	//スプライトとフレーム
	[SerializeField]
	private GameObject frame;
	[SerializeField]
	private UIBasicSprite sprite;
	//表示状態を判定
	private bool view_stat;
	private bool autoshow;
	//表示確率
	private int rate;
	//インストール済みフラグ
	private string installed;
	private InstallCheckPlugin ic;
	//WebViewObject
	private WebViewObject webviewobj;
	private UniWebView uniwebview;

	//エラーメッセージ用
	private string errmessage;

	//スプライトの当たり判定を格納
	private Collider2D spritecoll2d;

	//初期化判定用フラグ
	private bool isinit;

	//マージン格納用変数
	private UniWebViewEdgeInsets insets;

	public delegate void UniWebComplete(bool success);
	public UniWebComplete OnUniWebComplete;

	//フレームのアクティブ状態を管理
	public bool ViewStat {
        // Reads the frame's active state. The view_stat field is not consulted.
        get {
			//アクティブ状態を返す
			return frame.activeSelf; 
		}
		set {
            //引数の真偽値でアクティブ状態を変更
			frame.SetActive( value );
			if( webviewobj != null ) {
				//WebViewの表示
				webviewobj.SetVisibility( value );
			}
		}
	}
	/// <summary>
	/// クリックする対象、WebViewを表示する親オブジェクトの設定
	/// </summary>
	void Awake() {
		errmessage = string.Empty;
		//フレームを非アクティブ化
		if( frame.activeSelf ) {
			frame.SetActive( false );
		}
		//出現確率を読み込む、初期値は１０
		rate = PlayerPrefs.GetInt( "actadrate", 10 );
		//インストール判定するパッケージ名を読み込む、初期値は空
		installed = PlayerPrefs.GetString( "actadpackage", string.Empty );

		// The install checker is added in Awake, so it exists before EnableDisplay can call it.
		ic = gameObject.AddComponent<InstallCheckPlugin>();
		//スプライトの当たり判定をコンポーネントから取得し、格納
		spritecoll2d = sprite.GetComponent<Collider2D>();

		//コンポーネントが存在しなかったら
		if( webviewobj == null ) {
			//コンポーネントを追加し参照を格納
			webviewobj = gameObject.AddComponent<WebViewObject>(); //Add and keep a WebViewObject component.
			// The callback only logs messages sent from the page's JavaScript.
			webviewobj.Init(( string msg ) => {
				//メッセージ表示
				Debug.Log( string.Format( "CallFromJS[{0}]", msg ) );
				return;
			}, false, string.Empty, null, null, true );
		}
	}

	void Start() {

	}


	//初めに判定
	public bool EnableDisplay() {
        //認証中・端末にインストールされていない　かつ　出現確率だった場合
		if( AdUtility.IsAd && !ic.isInstalled( installed )
			&& UnityEngine.Random.Range( 0, 10 ) < rate ) {
            //マージンを設定
			SetUniWebViewMargin();
            Debug.Log("ActAd: Display OK");
            return true;
		}

        Debug.Log("ActAd: dont Displayed");
        //キャラの当たり判定をfalseに
        spritecoll2d.enabled = false;
		return false;
	}


	//フレーム表示
	public void Display() {
		if( !isinit ) {
			AdDebug.LogWarning( "ActPackage--->Init Err!!" );
			return;
		}
		Debug.Log( "ActPackage--->Display start!!!!!!!" );
		ViewStat = true;
	}

	// 閉じるボタン
	// 非表示
	public void Close() {
		if( !isinit ) {
			AdDebug.LogWarning( "ActPackage--->Init Err!!" );
			return;
		}
		Debug.Log( "ActPackage--->Close start!!!!!!!" );
		//フレームを非アクティブに
		ViewStat = false;
	}

	/// <summary>
	/// マージンの設定
	/// </summary>
	private void SetUniWebViewMargin() {
        // 枠の最小値取得
        //2D座標から３D座標に変更
      Vector3 min = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.min );
      Vector3 max = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.max );

      // Margins are distances from each screen edge to the collider's screen bounds. For example,
      // on a 1080x1920 screen with bounds from (100,200) to (980,1700), left is 100, bottom 200,
      // right 100 and top 220.
      int left = ( int )min.x;
      int bottom = ( int )min.y;
      int right = Screen.width - ( int )max.x;
      int top = Screen.height - ( int )max.y;

      //キャラの当たり判定をfalseに
      spritecoll2d.enabled = false;
      //webviewを指定された量だけ移動する
      webviewobj.SetMargins(left,top,right,bottom);

		// If the load throws, isinit stays false, so Display and Close only log a warning.
		try {
			webviewobj.LoadURLWithData( GetAccessURL() );
			isinit = true;
		} catch( Exception ) {
			isinit = false;
		}
	}

	/// <summary>
	/// サーバーAPIへWebViewからアクセスするURLの作成
	/// </summary>
	/// <returns></returns>
	private string GetAccessURL() {
		// The base URL has its trailing slash trimmed and a fixed substring removed. Fixed fid, os
		// and version values are then appended, followed by the stored value decrypted as
		// unique_id.
		string fid = string.Empty;
		fid = "10234";

		string os = "android";
		string crypt = Crypt.Decrypt( PlayerPrefs.GetString( "クッキー" ) );
		string url = PublicMethod.StringBuild( ServerExamination.BaseURL.TrimEnd( '/' ).Replace( "secretbase" , string.Empty ),
		"api/escape/actpackage.php", "?fid=", fid, "&os=", os, "&version=", "102", "&unique_id=", crypt );
		Debug.Log( "ActWebViewURL------>URL：" + url );
		return url;
	}

	//webviewの読み込み
	public void LoadUniWebView() {
		//フレームをアクティブに
		ViewStat = true;
	}

	//ページのリロード用メソッド
	public void Reload() {

	}
}
