using UnityEngine;

/// <summary>
/// A Farseer body in the scene, joined by FSJointComponent.
/// </summary>
public class FSBodyComponent : MonoBehaviour {
}
