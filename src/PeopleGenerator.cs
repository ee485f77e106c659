/*
 * Empty component; Scenes adds it to the PeopleGenerator object.
 */
using UnityEngine;

public class PeopleGenerator : MonoBehaviour {

}
