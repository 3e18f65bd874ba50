using UnityEngine;

public class GameMgr : ManagerBase<GameMgr>
{
	public GameState state { get; private set; }

	protected override void Start(){
		base.Start();
		OnInitTitle();
	}

	public void OnInitTitle(){
		changeState(GameState.Title);
		GUIManagerEx.Instance.Close<ResultPanel>();
		GUIManagerEx.Instance.Open<TitlePanel>();
		BGMMgrEx.Instance.Set(BGMType.Title);
	}

	public void OnInitGame(){
		changeState(GameState.InGame);
		GUIManagerEx.Instance.Close<TitlePanel>();
		GUIManagerEx.Instance.Open<GamePanel>();
		BGMMgrEx.Instance.Set(BGMType.InGame);
	}

	/// <summary>
	/// ResultPanel sets the result music itself.
	/// </summary>
	public void OnInitReult(){
		changeState(GameState.Result);
		GUIManagerEx.Instance.Close<GamePanel>();
		GUIManagerEx.Instance.Open<ResultPanel>();
	}

	/// <summary>
	/// Every manager gets End of the old state, then Awake and Start of the new one.
	/// </summary>
	void changeState(GameState next){
		GameObject[] objects = FindObjectsOfType<GameObject>();
		string[] hooks = { "End" + state, "Awake" + next, "Start" + next };
		state = next;
		foreach(string hook in hooks)
			foreach(GameObject go in objects)
				go.SendMessage(hook, SendMessageOptions.DontRequireReceiver);
	}
}
