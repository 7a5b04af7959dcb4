/*
 * Result screen for a finished level. On start it shows an interstitial ad, sets "earn" from
 * "cond" and prints the stored "waqt" seconds and the earnings. Each frame it raycasts from the
 * mouse. A left click on MENU, RESTART or NEXT resets the time scale, shows the loading object and
 * loads a scene, with levels named "Level" plus the stored number.
 */
using UnityEngine;

public class canvas_cover : MonoBehaviour {
	public TextMesh time;
	public TextMesh earn;
	public GameObject load;
	// Use this for initialization
	void Start () {
		AdMediator.showInterstitial();
		// Only cond 2 pays 200; cond 1, 3 and a missing key (GetInt returns 0) all pay 0.
		if (PlayerPrefs.GetInt ("cond") == 1) {
			PlayerPrefs.SetInt ("earn", 0);
		} else if (PlayerPrefs.GetInt ("cond") == 2) {
			PlayerPrefs.SetInt ("earn", 200);
		} else if (PlayerPrefs.GetInt ("cond") == 3) {
			PlayerPrefs.SetInt ("earn", 0);
		} else 
		{
			PlayerPrefs.SetInt ("earn", 0);
		
		}

		time.text = PlayerPrefs.GetInt ("waqt").ToString () +" SEC";
		earn.text = "$ " + PlayerPrefs.GetInt ("earn").ToString ();
	
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;

		// Colliders farther than 100 units from the camera are ignored.
		if (Physics.Raycast (ray, out hit, 100)) {
			Debug.DrawLine (ray.origin, hit.point);

			if (Input.GetMouseButtonDown (0)) {
				if (hit.collider.name == "MENU") {
					// Scale goes back to 1 before loading so the next scene runs at normal speed.
					Time.timeScale = 1;
					load.SetActive (true);
					Application.LoadLevel ("MainMenu");
					                       }

				if (hit.collider.name == "RESTART")
				{
					Time.timeScale = 1;
					load.SetActive(true);
					// Assumes this object has at least five children.
					transform.GetChild(4).gameObject.SetActive(true);
					Application.LoadLevel ("Level"+PlayerPrefs.GetInt("Level"));

				}

				if (hit.collider.name == "NEXT") {
					Time.timeScale = 1;
					// The stored level is raised before loading, so Level 3 loads "Level4".
					PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level")+1);
					load.SetActive(true);
					transform.GetChild(4).gameObject.SetActive(true);
					Application.LoadLevel ("Level"+PlayerPrefs.GetInt("Level"));
					
				}

			
			}
		}
	}
}
