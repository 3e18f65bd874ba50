/*
 * Runs the end-of-match screen. After a delay it slides the score bar in, then waits until
 * PaintMgr has finished counting. It plays a staged animation of the team and enemy bars, shows
 * win or lose, and awards paint points. Those points can be spent in 5000-point draws that open
 * PresentPanel. While a draw is running, isPlayingGatya blocks the tap, tweet and draw handlers,
 * until PresentPanel calls OnEndGatyaDirection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ResultPanel : GUIPanel
{
	public const int GatyaPoint					= 5000;

	[SerializeField] string tweetText;
	[SerializeField] GameObject ResultBar;
	[SerializeField] Text teamPercent;
	[SerializeField] Text teamScoreText;
	[SerializeField] Image teamBar;

	[SerializeField] Text enemyPercent;
	[SerializeField] Text enemyScoreText;
	[SerializeField] Image enemyBar;

	[SerializeField] GameObject buttons;
	[SerializeField] GameObject win;
	[SerializeField] GameObject lose;


	Vector3 resultBarDefaultPos;

	float resultScore;
	float enemyScore;

	[SerializeField] Button gatyaBtn;
	[SerializeField] Text remainPoints;
	[SerializeField] Text addPoints;

	bool isPlayingGatya;

	int latestUsedPlayerIndex;


	#region GUI methods
	public override void OnOpen()
	{
		base.OnOpen();
		// The coroutine's first step waits 5 seconds, so the setup lines below always run before
		// it touches the bar.
		StartCoroutine(coroutineEndDirection());
		latestUsedPlayerIndex = SingletonMonoBehaviour<PlayerMgr>.Instance.PlayerIndex;
		resultBarDefaultPos = ResultBar.transform.localPosition;
		ResultBar.SetActive(false);
		buttons.SetActive(false);
		win.SetActive(false);
		lose.SetActive(false);
		isPlayingGatya = false;
	}

	public void OnTapResultPanel()
	{
		if( this.isPlayingGatya )return;
		GameMgr.Instance.OnInitTitle();
	}
	public void OnPressTweetButton()
	{
		if( this.isPlayingGatya )return;
		ResouceData data = SingletonMonoBehaviour<ResourceMgr>.Instance.GetData(latestUsedPlayerIndex);

		// tweetText is a format string: {0} is the character's name, {1} the team score, {2} a win
		// or lose word, and {3} the enemy score.
		string text = string.Format(
			tweetText,
			data.DispName,
			resultScore,
			resultScore > enemyScore ? "勝利" : "敗北",
			enemyScore
		);
		Twitter.Tweet(text);
	}

	#endregion


	IEnumerator coroutineEndDirection()
	{
		// Five seconds, the same length as the camera fly-in started by PlayerMgr on death.
		yield return new WaitForSeconds(5);
		yield return StartCoroutine(moveUpResultBar());
		// Polls once per frame, because the paint count is spread over several frames.
		while( SingletonMonoBehaviour<PaintMgr>.Instance.IsResultReady == false ){
			yield return new WaitForEndOfFrame();
		}
		resultScore = SingletonMonoBehaviour<PaintMgr>.Instance.TeamCnt;
		enemyScore = SingletonMonoBehaviour<PaintMgr>.Instance.EnemyCnt;
		yield return StartCoroutine(coroutineBarDirection());
		this.buttons.SetActive(true);
		initPaintPoint();
	}

	IEnumerator moveUpResultBar()
	{
		float duration = 2;
		float moveToward = -600;
		ResultBar.SetActive(true);
		setTeamPer(0, 0);
		setEnemyPer(0, 0);
		ResultBar.transform.localPosition = resultBarDefaultPos;
		// The bar starts 600 units below its stored local position and eases up over 2 seconds. It
		// is then snapped to the exact position.
		iTween.MoveFrom(
			ResultBar,
			iTween.Hash(
				"y", moveToward,
				"isLocal", true,
				"time", duration,
				"easeType", iTween.EaseType.easeOutSine
			)
		);
		yield return new WaitForSeconds(duration);
		ResultBar.transform.localPosition = resultBarDefaultPos;
	}

	IEnumerator coroutineBarDirection()
	{
		float step1Duration = 2.5f;
		float step2Duration = 0.3f;
		// First stage: the bars count up to fixed values of 50 and 30 percent with scores of 500
		// and 300, whatever the real result.
		iTween.ValueTo(
			this.gameObject,
			iTween.Hash(
				"from", 0.0f,
				"to", 1f,
				"onupdate", "updateStep1",
				"easeType", iTween.EaseType.easeInOutSine,
				"time", step1Duration
			)
		);
		yield return new WaitForSeconds(step1Duration);
		yield return new WaitForSeconds(0.5f);
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SoundEffectMgr.SEType.BOM);
		// Second stage: after a 0.5 second pause and a sound, the value runs from 1 down to 0,
		// which moves the bars from the fixed values to the real ratios.
		iTween.ValueTo(
			this.gameObject,
			iTween.Hash(
				"from", 1.0f,
				"to", 0f,
				"onupdate", "updateStep2",
				"easeType", iTween.EaseType.easeInOutSine,
				"time", step2Duration
			)
		);
		yield return new WaitForSeconds(step2Duration);
		// A tie shows the lose banner and plays the game-over music.
		GameObject obj = resultScore > enemyScore ? win : lose;
		win.SetActive (resultScore > enemyScore);
		lose.SetActive(resultScore <= enemyScore);

		BGMMgrEx.Instance.Set( resultScore > enemyScore ? BGMType.GameClear : BGMType.GameOver );
		iTween.PunchScale(
			obj,
			Vector3.one * 0.5f,
			0.5f
		);
	}

	void updateStep1(float val){
		// Runs on every tween update. SoundEffectMgr allows a new sound only every 3 frames unless
		// the new one has a higher priority.
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SoundEffectMgr.SEType.PIPIPI);
		setTeamPer(val * 0.5f, val * 500 );
		setEnemyPer(val * 0.3f, val * 300 );
	}
	void updateStep2(float val){
		// If both scores are 0, both ratios are 0.
		float total = resultScore + enemyScore;
		float per1 = total > 0 ? resultScore / total : 0;
		float per2 = total > 0 ? enemyScore / total : 0;
		// With team 600 and enemy 400, per1 is 0.6 and per2 is 0.4. At val 1 the bars show 0.5 and
		// 0.3; at val 0 they show 0.6 and 0.4.
		setTeamPer(per1 + val * ( 0.5f - per1 ), resultScore );
		setEnemyPer(per2 + val * ( 0.3f - per2 ), enemyScore );
	}

	void setTeamPer(float p, float score){
		teamBar.fillAmount = p;
		teamPercent.text = ( p * 100 ).ToString("0.00") + "%";
		teamScoreText.text = ( (int)score ).ToString();
	}
	void setEnemyPer(float p, float score){
		enemyBar.fillAmount = p;
		enemyPercent.text = ( p * 100 ).ToString("0.00") + "%";
		enemyScoreText.text = ( (int)score ).ToString();
	}

	void initPaintPoint()
	{
		// A win multiplies the score by 1.5 and truncates it, so 1001 gives 1501. A tie or loss
		// adds the score unchanged.
		int addPoint = (int)( resultScore * ( resultScore > enemyScore ? 1.5f : 1f ) );
		SingletonMonoBehaviour<SaveMgr>.Instance.AddPaintPoint(addPoint);
		int p = SingletonMonoBehaviour<SaveMgr>.Instance.LoadPaintPoint();
		remainPoints.text = p.ToString();
		addPoints.text = "+" + addPoint;
		// The button is enabled only while the saved total can pay for a draw.
		gatyaBtn.interactable = p >= ResultPanel.GatyaPoint;
	}

	public void OnPressGatyaBtn()
	{
		if( this.isPlayingGatya )return;
		// The cost is taken here, before the present is shown.
		SingletonMonoBehaviour<SaveMgr>.Instance.AddPaintPoint(-ResultPanel.GatyaPoint);
		int p = SingletonMonoBehaviour<SaveMgr>.Instance.LoadPaintPoint();

		remainPoints.text = p.ToString();
		gatyaBtn.interactable = p >= ResultPanel.GatyaPoint;
		isPlayingGatya = true;
		SingletonMonoBehaviour<GUIManagerEx>.Instance.Open<PresentPanel>();
	}
	public void OnEndGatyaDirection()
	{
		isPlayingGatya = false;
	}
}
