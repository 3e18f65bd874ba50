/*
 * Polls keyboard and mouse every frame and stores the results for other code to query. Held state
 * per InputKey comes from UpdateKeysPC, which maps WASD or the arrow keys to directions and mouse
 * buttons or keys to actions. updateKeyDown then derives a one-frame "pressed this frame" flag by
 * comparing against the previous frame. Mouse movement and a direction vector built from the held
 * arrows are also kept.
 */
using UnityEngine;

public class InputMgr : ManagerBase<InputMgr> {
	Vector2 InputMouse = new Vector2();
	public InputMgr(){}

	public void ResetMouse()	{ InputMouse = Vector2.zero; }
	public Vector2 GetMouse()	{ return InputMouse; }
	public void SetMouse(Vector2 axis)	{ InputMouse = axis; }


	/// <summary>
	/// Each array has one slot per InputKey value cast to int.
	/// </summary>
	bool[]	inputKey		= new bool[(int)InputKey.MAX_NUMBER];
	bool[]	lastInputKey	= new bool[(int)InputKey.MAX_NUMBER];
	bool[]	inputKeyDown	= new bool[(int)InputKey.MAX_NUMBER];

	Vector2 InputArrow = new Vector2();

	public void ResetKey()				{ for( int i = 0; i < inputKey.Length; ++i ) inputKey[i] = false; }
	public bool GetKey(InputKey key)	{ return inputKey[(int)key]; }
	void SetKey(InputKey key, bool isDown)	{ inputKey[(int)key] = isDown; }
	public Vector2 GetArrow()	{ return InputArrow; }
	void SetArrow(Vector2 a) { InputArrow = a; }



	/// <summary>
	/// For example, 270 becomes -90 and 180 becomes -180, while 90 is returned unchanged.
	/// </summary>
	float ParseAngle(float angle)// slot use this angle ( 0 ~ 360(current)-> -180 ~ 180)
	{
		if(angle >= 180.0f){
			angle -= 360.0f;
			return angle;
		}
		return angle;
	}


	protected override void Update()
	{
		// Keys must be read before updateKeyDown runs, or the pressed-this-frame flags would trail
		// the held state by one frame.
		UpdateKeysPC();
		updateKeyDown();
	}

	private void UpdateKeysPC()
	{
		SetMouse(new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")));


		SetKey(InputKey.Left,	Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow));
		SetKey(InputKey.Right,	Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow));
		SetKey(InputKey.Up,		Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow));
		SetKey(InputKey.Down,	Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow));
		SetKey(InputKey.Jump,	Input.GetKey(KeyCode.Space));
		SetKey(InputKey.Shot,	Input.GetMouseButton(0) || Input.GetKey(KeyCode.I));
		SetKey(InputKey.Accel,	Input.GetMouseButton(1));
		SetKey(InputKey.Eject,	Input.GetKey(KeyCode.Q));
		

		// Opposite keys cancel out, so Left+Right+Up gives (0, 1). Diagonals are not normalized:
		// Right+Up gives (1, 1).
		Vector2 a = new Vector2();
		if(GetKey(InputKey.Left))   a.x--;
		if(GetKey(InputKey.Right))  a.x++;
		if(GetKey(InputKey.Up))     a.y++;
		if(GetKey(InputKey.Down))	a.y--;
		SetArrow(a);
	}

	private void updateKeyDown()
	{
		const bool isCheckDownFrame = true;

		for( int i = 0; i < inputKey.Length; ++i ){
			// True only on the frame a key goes from up to down. The previous state is copied
			// afterwards so this comparison still sees last frame's value.
			inputKeyDown[i]		= (lastInputKey[i] == false) && (inputKey[i] == isCheckDownFrame);
		}
		for( int i = 0; i < inputKey.Length; ++i ){
			lastInputKey[i]		= inputKey[i];
		}
	}


	public bool GetKeyDown(InputKey key) { return inputKeyDown[(int)key]; }
}
