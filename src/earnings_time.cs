/*
 * Sets "earn" from "cond" with the same 200-or-0 rule as canvas_cover and shows it and the "waqt"
 * seconds in UI Text fields.
 */
using UnityEngine;
using UnityEngine.UI;
public class earnings_time : MonoBehaviour {
	public Text earn;
	public Text time;
	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt ("cond") == 1) {
			PlayerPrefs.SetInt ("earn", 0);
		} else if (PlayerPrefs.GetInt ("cond") == 2) {
			PlayerPrefs.SetInt ("earn", 200);
		} else if (PlayerPrefs.GetInt ("cond") == 3) {
			PlayerPrefs.SetInt ("earn", 0);
		} else {
			PlayerPrefs.SetInt ("earn", 0);
		}

			
		
		earn.text = PlayerPrefs.GetInt ("earn").ToString ();
		// A missing key reads as 0, showing "0 Sec".
		int t = PlayerPrefs.GetInt ("waqt");
	       
		
		print (t);
		
		time.text = t.ToString()+" Sec";
	}
}
