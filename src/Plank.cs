/*
 * Marker component that lets Bridge find its plank children.
 */
using UnityEngine;

public class Plank : MonoBehaviour
{
}
