/*
 * Starts the top sequence when a collider tagged Player enters this trigger.
 */
using UnityEngine; using System.Collections;
[System.Serializable]
public class PlayTopSequence
: MonoBehaviour
{ public TopSequence topSequence ;
    public void OnTriggerEnter ( Collider C )
    { if ( C . gameObject . tag != "Player" ) return ;
      topSequence . Play () ;
    }
}
