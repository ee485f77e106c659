/*
 * A component with no fields or methods, so adding it changes nothing.
 */
using UnityEngine;

public class RocketUmbrellaManager : MonoBehaviour {

}
