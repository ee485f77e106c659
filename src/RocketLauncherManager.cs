/*
 * Empty component; Scenes adds it to the RocketLauncherManager object.
 */
using UnityEngine;

public class RocketLauncherManager : MonoBehaviour {

}
