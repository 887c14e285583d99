/*
 * An asset, creatable from the editor menu, that holds two separate waypoint arrays.
 */
using UnityEngine;

[CreateAssetMenu]
public class PathContainer : ScriptableObject {
	public GameObject[] Waypoints1;
	public GameObject[] Waypoints2;
}
