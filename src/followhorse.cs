/*
 * Types a mission brief into a TextMesh one character at a time and steps a target Transform
 * through an array of targets. Start picks the brief by scene name and schedules printBrief.
 * Update moves to the next target, swaps in a new brief and restarts the same typing, so count and
 * breff must be reset together before each restart.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class followhorse : MonoBehaviour {

	public Transform target;
	public GameObject[] fighter;
	public GameObject hudcam;
	public GameObject[] fighterCamera;
	/// <summary>
	/// Its length is saved as TargetsRemaining in Start, and Update walks it in array order.
	/// </summary>
	public GameObject[] targetsArray;

	public Transform[] Bikes;
	public float distance = 0.0f;
	public float height = 0.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public int index = 0;
	private int temp;
	public string brief = "";
	public  TextMesh breff ;
	public  AudioClip adio;
	/// <summary>
	/// Index of the last character typed; -1 means none yet, so the first call prints character 0.
	/// </summary>
	private int count = -1;
	public char[] allBrief;
	public float side = 0.0f;

	public void Start (){

		PlayerPrefs.SetInt("TargetsRemaining" ,targetsArray.Length); 

		// A scene name not listed here keeps whatever brief was set in the Inspector.
		if( Application.loadedLevelName == "Level1" )
			brief = "Catch the convit car";
		else if( Application.loadedLevelName == "Level2" )
			brief = "Catch robbers car";
		else if( Application.loadedLevelName == "Level3" )
			brief = "Catch the convit car";
		else if( Application.loadedLevelName == "Level4" )
			brief = "Catch the convit car";
		else if( Application.loadedLevelName == "Level5" )
			brief = "Convit break the speed limit go catch him";
		else if( Application.loadedLevelName == "Level6" )
			brief = "Convit break the speed limit go catch him";
		else if (Application.loadedLevelName == "Level7")
			brief = "Convit break the speed limit go catch him";
		else if( Application.loadedLevelName == "Level8" )
			brief = "Stop the bank robber";
		else if( Application.loadedLevelName == "Level9" )
			brief = "Convit hit a person go catch him";
		else if( Application.loadedLevelName == "Level10" )
			brief = "Stop the bank robber";
		else if (Application.loadedLevelName == "Level11")
			brief = "Drive to the bank and stop the robber";
		else if( Application.loadedLevelName == "Level12" )
			brief = "Stop the bank robber";
		else if( Application.loadedLevelName == "Level13" )
			brief = "Catch the convit In red car";
		else if( Application.loadedLevelName == "Level14" )
			brief = "Their is a bank robbery go catch robber";
		else if( Application.loadedLevelName == "Level15" )
			brief = "A person has violated the speed limit go catch him";
		else if (Application.loadedLevelName == "Level16")
			brief = "Catch the convit In red car";
		else if( Application.loadedLevelName == "Level17" )
			brief = "Drive to the Repair Centre";
		else if( Application.loadedLevelName == "Level18" )
			brief = "A person has violated the speed limit go catch him";
		else if (Application.loadedLevelName == "Level19")
			brief = "Convit break the speed limit go catch him";
		else if (Application.loadedLevelName == "Level20")
			brief = "Stop the bank robber";

		allBrief = brief.ToCharArray();
		
		// After a one-second delay, this adds about fifty characters per second.
		InvokeRepeating ("printBrief", 1, 0.02f);
				
	}
	
	public void printBrief ()
	{

		count++;
		
		// For a 20-character brief, calls 1 to 20 add characters 0 to 19, and call 21 stops the
		// typing.
		if (count < brief.Length) {
						
			breff.text += brief [count];
		}	
		else 
		{
			
			// Without an argument, this cancels every pending Invoke on this component, not only
			// printBrief.
			CancelInvoke();
		}
		
	}


	public void skipme (){
	}
	public void Update (){

		// This runs every frame while a later target exists, so with three targets index goes from
		// 0 to 1 to 2 over two frames and then stays; an empty array gives -1, so index never
		// advances.
		if( (targetsArray.Length) -1 > index)
			{
				index ++;
				target = targetsArray[index].transform;
				brief ="Destory your enemy named  :  "+target.name ;
				// The reset makes the new brief type from its first character.
				count = -1;
				breff.text = string.Empty;
				// Cancels the earlier repeating call first, as they share count and breff.
				CancelInvoke ("printBrief");
				InvokeRepeating ("printBrief", 1, 0.02f);

			}

	}
}
