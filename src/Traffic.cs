/*
 * Drives a vehicle along a loop of waypoints. Each frame it moves forward at speed, turns toward
 * waypoint child i and spins four wheels. Entering a trigger tagged "Traffic 1" advances i and
 * wraps it back to 0. Hitting PoliceCar1 stops the car, and a coroutine restarts it later.
 */
using UnityEngine;
using System.Collections;

public class Traffic : MonoBehaviour {
	public float speed;
	public Transform waypoints;
	/// <summary>
	/// Index of the waypoint child being steered toward; GetChild throws if it reaches
	/// waypoints.childCount.
	/// </summary>
	public int i;
	private bool flag;
	private float rotation_speed = 1500f;
	static int count = 0;
	public float wheel_rotation_speed;
	public Transform[] wheels;


	// Use this for initialization
	void Start () {

		print ("waypoints childs count Traffic "+waypoints.childCount);
		i = 0;
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.forward * Time.deltaTime * speed);

		// Maximum turn per frame in radians, so the heading swings at most 2 radians per second.
		float step = 2 * Time.deltaTime;


		Vector3 targetDir = waypoints.GetChild (i).position - transform.position;
		// The large magnitude limit leaves the vector's length unconstrained; LookRotation uses
		// only its direction.
		Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 100.0f);

		transform.rotation = Quaternion.LookRotation (newDir);
			

		// Spin scales with speed, so a stopped car's wheels stop too; wheels needs at least four
		// entries.
		wheels [0].transform.Rotate (speed*wheel_rotation_speed * Time.deltaTime, 0, 0);
		wheels [1].transform.Rotate (speed*wheel_rotation_speed * Time.deltaTime, 0, 0);
		wheels [2].transform.Rotate (speed*wheel_rotation_speed * Time.deltaTime, 0, 0);
		wheels [3].transform.Rotate (speed*wheel_rotation_speed * Time.deltaTime, 0, 0);
	}
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Traffic 1") {
			i++;
			print ("traffic " + i);
			// With 5 children, the fifth trigger makes i equal 5, which resets it to 0 and
			// restarts the loop.
			if (waypoints.childCount == i) {
				i = 0;

			}
		}
	}
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name == "PoliceCar1") {
			speed = 0;
			// wait_load restores speed to a fixed 10 after ten seconds. Each new hit starts
			// the wait again.
			StopCoroutine ("wait_load");
			StartCoroutine ("wait_load");
		}
	}
	IEnumerator wait_load ()
	{
		yield return new WaitForSeconds (10);
		speed = 10;
	}
}
