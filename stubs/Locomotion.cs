// Stand-in for the Mecanim locomotion sample's Locomotion helper: it keeps the Animator it drives.
using UnityEngine;

public class Locomotion
{
	public Animator animator;

	public Locomotion (Animator animator) { this.animator = animator; }
}
