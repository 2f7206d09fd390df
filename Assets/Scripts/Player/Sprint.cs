/*
 * While either Shift key is held on the ground, raises the motor's forward speed cap to
 * sprintSpeed and clears its jumping flag; otherwise restores the cap saved in Start.
 */
using UnityEngine;
[System.Serializable]
public class Sprint
: MonoBehaviour
{ public CharacterMotor motor ;
  public float sprintSpeed ;
  private float originSpeed ;
    public void Start () { originSpeed = motor . movement . maxForwardSpeed ; }
    public void Update ()
    { if ( Input . GetKey ( KeyCode . LeftShift ) || Input . GetKey ( KeyCode . RightShift ) )
        if ( motor . IsGrounded () )
        { motor . jumping . jumping = false ;
          motor . movement . maxForwardSpeed = sprintSpeed ;
          return ;
        }
      motor . movement . maxForwardSpeed = originSpeed ;
    }
}
