/*
 * Aims at target every frame; within 100 units the field of view is 55 minus half the distance, so
 * 5 at 100.
 */
using UnityEngine;

public class camera_lookat : MonoBehaviour {

public Transform target;

	
	void Update () {
        transform.LookAt(target);

        // lite zoom

        float dist = Vector3.Distance(transform.position, target.transform.position);
        if (dist <= 100)
        {
            GetComponent<Camera>().fieldOfView = 55 - (dist / 2);
        }
        // slut lite zoom
    }
}
