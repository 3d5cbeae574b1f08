using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the HUD values and opens the game over window and the rate us dialog.
/// </summary>
public class UIManager : MonoBehaviour 
{
	public	static UIManager instance;
	public	Text	scoreText, highSpeedTimeText, closeCallComboText, closeCallText;
	public	GameObject	gameOverWindow, rateUsDialog;
	/// <summary>
	/// Score, distance, close calls, high speed time, then the cash for distance, close calls and
	/// high speed time, the cash earned and the total cash.
	/// </summary>
	public	Text[]	gameOverTexts;
	
	void Awake()
	{
		instance	=	this;
	}
	
	public	void	UpdateScore(float score)
	{
		scoreText.text	=	Mathf.RoundToInt(score).ToString();
	}
	
	public	void	UpdateHighSpeedTime(float time)
	{
		highSpeedTimeText.text	=	time.ToString("0.0");
	}
	
	public	void	UpdateCloseCallCombo(int combo)
	{
		closeCallComboText.text	=	"x" + combo;
	}
	
	public	void	UpdateCloseCall(int points)
	{
		closeCallText.text	=	"+" + points;
	}
	
	public	void	ShowGameOverWindow(float score, float distance, int closeCalls, float timeOnHighSpeed, int distanceCash, int closeCallsCash, int timeOnHighSpeedCash, int totalCashEarned, int cash)
	{
		gameOverWindow.SetActive(true);
		object[]	values	=	{ Mathf.RoundToInt(score), Mathf.RoundToInt(distance), closeCalls, timeOnHighSpeed.ToString("0.0"), distanceCash, closeCallsCash, timeOnHighSpeedCash, totalCashEarned, cash };
		for(int i=0;i<values.Length;i++)
		{
			gameOverTexts[i].text	=	values[i].ToString();
		}
	}
	
	public	void	ShowRateUsDialog()
	{
		rateUsDialog.SetActive(true);
	}
}
