using UnityEngine;
/// <summary>
/// Marks an enemy for the skills that look it up.
/// </summary>
public class AI : MonoBehaviour {
}
