/*
 * Shows a non-negative number with one Image per digit. Index 0 is the ones digit, and sprites
 * come from numberSprites by digit value, so it needs entries 0 to 9. Both SetNumber overloads
 * clamp to what the images can hold. They then pass each position's digit to Set1Digit, or an
 * empty string for positions beyond the number's length.
 */
using UnityEngine;
using UnityEngine.UI;

//SpriteにIntの値などを表示する際に使用するスクリプト
public class NumericToImageUGUI : MonoBehaviour 
{
	[SerializeField] UnityEngine.UI.Image[] digitImages;
	[SerializeField] bool ShowZeroDigits;
	[SerializeField] Sprite[] numberSprites;
	
	public void SetNumber(int num)
	{
		// With 3 images the range is 0 to 999, so 1234 shows as 999 and -5 shows as 0.
		num = Mathf.Clamp(num, 0, (int)Mathf.Pow(10, digitImages.Length) - 1);
		string NumStr = num.ToString();
		for(int i=0; i<digitImages.Length; i++){
			string digitStr = string.Empty;
			if (NumStr.Length - 1 - i >= 0)
				digitStr = NumStr.Substring(NumStr.Length - 1 - i, 1);
			Set1Digit(digitImages[i], digitStr, ShowZeroDigits);
		}
	}

	public void SetNumber(float num, int showDecimalNum)
	{
		// Decimals are shifted into the integer: 3.14159 with 2 decimals becomes 314, truncated
		// rather than rounded.
		int setnum = (int)(num * Mathf.Pow(10, showDecimalNum));
		setnum = Mathf.Clamp(setnum, 0, (int)Mathf.Pow(10, digitImages.Length) - 1);
		string NumStr = setnum.ToString();
		for(int i=0; i<digitImages.Length; i++){
			string digitStr = string.Empty;
			if (NumStr.Length - 1 - i >= 0)
				digitStr = NumStr.Substring(NumStr.Length - 1 - i, 1);
			bool showZero = false;
			// For values below 1, zeros fill positions up to showDecimalNum. For example, 0.5 with
			// 1 decimal gives 5 and then a shown 0, reading 05.
			if(num < 1 && i <= showDecimalNum)
				showZero = true;
			Set1Digit(digitImages[i], digitStr, ShowZeroDigits || showZero);
		}
	}
	
	
	private void Set1Digit(UnityEngine.UI.Image digit1Image, string digitStr, bool showZero){
		int digit1 = 0;
		if (digitStr != string.Empty)
			digit1 = int.Parse(digitStr);
		
		// Empty positions are hidden unless showZero is set, in which case they show sprite 0.
		if (digitStr != string.Empty) {
			digit1Image.gameObject.SetActive(true);
			digit1Image.sprite = numberSprites[digit1];
		} else {
			if (showZero) {
				digit1Image.gameObject.SetActive(true);
				digit1Image.sprite = numberSprites[0];
			} else {
				digit1Image.gameObject.SetActive(false);
			}
		}
	}
	
}
