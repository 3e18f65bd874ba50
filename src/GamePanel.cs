/*
 * Shows remaining fuel as the fill amount of an image and flashes that image toward yellow while
 * fuel is at or below 30 percent; the give-up button deals 100 damage to the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : GUIPanel {

	[SerializeField] Image fuelRemain;
	Color fuelOriginColor;
	float currentFuelPercent;

	public override void OnOpen()
	{
		base.OnOpen();
		SetFuel(1.0f);
		// The color is stored when the panel opens so that OnClose can undo any flashing left over
		// from the last game.
		fuelOriginColor = fuelRemain.color;
	}
	public override void OnClose()
	{
		base.OnClose();
		fuelRemain.color = fuelOriginColor;
	}

	public void SetFuel(float percent)
	{
		// Clamping keeps the fill in 0..1, so 1.4 shows as full and -0.2 as empty.
		percent = Mathf.Clamp01(percent);
		fuelRemain.fillAmount = percent;
		currentFuelPercent = percent;
	}

	void Update()
	{
		if( currentFuelPercent <= 0.30f )
		{
			// Sine of time times 20, mapped into 0..1, gives one yellow-to-normal cycle about
			// every 0.31 seconds.
			float t = MathfSin01( Time.time * 20 );
			fuelRemain.color = Color.Lerp( Color.yellow, fuelOriginColor, t ); 
		}
	}

	float MathfSin01(float rad) { return ( Mathf.Sin(rad) + 1.0f ) / 2.0f; }

	public void OnPressGiveUp()
	{
		SingletonMonoBehaviour<PlayerMgr>.Instance.player.OnDamage(100);
	}
}
