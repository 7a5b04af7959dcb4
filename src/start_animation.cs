/*
 * Drives an object along a looping chain of waypoint children, steering toward the current one
 * each frame while spinning four wheels. Trigger contacts with objects tagged "waypoints" advance
 * the target index, wrapping to zero after the last child. A self-restarting coroutine switches
 * the active camera every ten seconds through five entries and sets speed to 10. Holding Escape
 * shows the game-over object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class start_animation : MonoBehaviour
{
    public float speed;
    public Transform waypoints;
    public int i;
    public float wheel_rotation_speed;
    public Transform[] wheels;
    public GameObject[] camers;
    public GameObject canvas;
    public GameObject gameover;

    private float rotation_speed = 1500;
    private static int count = 0;

    int camera_index;
    bool flag;

    // Use this for initialization
    void Start()
    {
        print("waypoints childs count Traffic " + waypoints.childCount);
        i = 0;
        StartCoroutine("wait_load");

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        float singleStep = 2f * Time.deltaTime;
        // Steering aims at the child at index i, so i must stay below waypoints.childCount.
        Vector3 targetDirection = waypoints.GetChild(i).position - transform.position;
        // Turns at most 2 radians per second toward the target.
        Vector3 newDirection = Vector3.RotateTowards(transform.forward, targetDirection, singleStep, 100f);
        transform.rotation = Quaternion.LookRotation(newDirection);
        if (Input.GetKey(KeyCode.Escape))
        {
            gameover.SetActive(true);
        }
        //rotate wheels
        wheels[0].transform.Rotate((speed * wheel_rotation_speed) * Time.deltaTime, 0, 0);
        wheels[1].transform.Rotate((speed * wheel_rotation_speed) * Time.deltaTime, 0, 0);
        wheels[2].transform.Rotate((speed * wheel_rotation_speed) * Time.deltaTime, 0, 0);
        wheels[3].transform.Rotate((speed * wheel_rotation_speed) * Time.deltaTime, 0, 0);
    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "waypoints")
        {
            i++;
            print("waypoints " + i);
            // With 4 children, the fourth hit makes i equal 4, which resets it to 0.
            if (waypoints.childCount == i)
            {
                i = 0;
            }
        }

    }

    IEnumerator wait_load()
    {

        yield return new WaitForSeconds(10.0f);

        camers[camera_index].gameObject.SetActive(false);

        camera_index++;

        // Wraps after index 4, so camers needs at least five entries.
        if (camera_index == 5)
        {
            camera_index = 0;
        }

        camers[camera_index].gameObject.SetActive(true);
        speed = 10;
        // Restarting itself by name gives a repeating ten-second cycle.
        StartCoroutine("wait_load");
    }


}
