/*
 * When a box with this component hits an object carrying a MinotaurRelay, it starts TopSequence's
 * hurt routine and breaks the box through its BoxBreak.
 */
using System;
using UnityEngine;

/// <summary>
/// Used for boxes thrown from the minotaur
/// </summary>
[Serializable]
public class MinotaurKiller : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision c) {
		MinotaurRelay mr = c.collider.gameObject.GetComponent<MinotaurRelay>();
		if (mr) {
			TopSequence.singleton.StartCoroutine( TopSequence.singleton.MinotaurHurt() );
			BoxBreak bb = gameObject.GetComponent<BoxBreak>();
			// Uses a fixed explosion force of 4, unlike BoxBreak's own collision handler, which
			// scales the force by impact speed.
			if (bb)
				bb.StartCoroutine(bb.Break(c.relativeVelocity, Vector3.zero, 4));
		}
	}
}
