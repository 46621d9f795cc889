/*
 * Stores play counts, the rating state and the date the rate popup was shown, each under its own
 * key in PlayerPrefs. Every setter calls PlayerPrefs.Save immediately. IncrementRateUsCounter
 * compares today's date against the stored date fields and bumps RateUsCounter through its setter.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {

	public static int TotalGamePlayCount
	{
		get{ return PlayerPrefs.GetInt ("TotalGamePlayCount", 0);}
		set{PlayerPrefs.SetInt ("TotalGamePlayCount", value);
			PlayerPrefs.Save ();}
	}

	public static int GameRated{
		get{ return PlayerPrefs.GetInt ("GameRated", 0);}
		set{PlayerPrefs.SetInt ("GameRated", value);
			PlayerPrefs.Save ();}
	}

	public static int RateUsCounter
	{
		// The default is 1, while every other key here defaults to 0.
		get{ return PlayerPrefs.GetInt ("RateUsCounter", 1);}
		set{PlayerPrefs.SetInt ("RateUsCounter", value);
			PlayerPrefs.Save ();}
	}

	/// <summary>
	/// Year, month and day-of-year are each compared separately, and a later year passes all three;
	/// with nothing stored all three read 0, so every call increments.
	/// </summary>
	public static void IncrementRateUsCounter(){
	
		if (System.DateTime.Now.Year >= GameConstants.YearRatePopupShown) {
		
			if (System.DateTime.Now.Year > GameConstants.YearRatePopupShown || System.DateTime.Now.Month >= GameConstants.MonthRatePopupShown) {
			
				// For example, with month 6 and day 160 stored, a call in the same year in month 6
				// increments on day 161 but not on day 160.
				if (System.DateTime.Now.Year > GameConstants.YearRatePopupShown || System.DateTime.Now.DayOfYear > GameConstants.DateRatePopupShown) {
				
					// The ++ reads through the getter and writes through the setter, so it also
					// saves.
					GameConstants.RateUsCounter++;
				}
			}
		}
	}

	/// <summary>
	/// Holds a day of the year, the same kind of value as DateTime.DayOfYear, not a day of the
	/// month.
	/// </summary>
	public static int DateRatePopupShown 
	{
		get{ return PlayerPrefs.GetInt ("DateRatePopupShown", 0);}
		set{PlayerPrefs.SetInt ("DateRatePopupShown", value);
			PlayerPrefs.Save ();}
	}

	public static int MonthRatePopupShown 
	{
		get{ return PlayerPrefs.GetInt ("MonthRatePopupShown", 0);}
		set{PlayerPrefs.SetInt ("MonthRatePopupShown", value);
			PlayerPrefs.Save ();}
	}

	public static int YearRatePopupShown
	{
		get{ return PlayerPrefs.GetInt ("YearRatePopupShown", 0);}
		set{PlayerPrefs.SetInt ("YearRatePopupShown", value);
			PlayerPrefs.Save ();

		}
	}
}
