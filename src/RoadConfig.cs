/*
 * Holds one road material that is set in the inspector.
 */
using UnityEngine;

public class RoadConfig : MonoBehaviour
{
    public Material roadMaterial;
}
