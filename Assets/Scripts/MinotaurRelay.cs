using System;
using UnityEngine;

/// <summary>
/// Implements communication between the rock and the minotaur
/// </summary>
[Serializable]
public class MinotaurRelay : MonoBehaviour
{
	public	object topSequence = null;
		
	public virtual void Start() {
		// Stores whatever TopSequence.singleton holds at Start, which is null if it is not set
		// yet.
		topSequence = TopSequence.singleton;
	}
}
