/*
 * Empty component; Scenes adds it to the FireballManager object.
 */
using UnityEngine;

public class FireballMananger : MonoBehaviour {

}
