/*
 * Runs a scripted fight: Play reveals the hidden creature and starts its climb, then Update
 * alternates roar and throw animations whenever the current clip ends. MinotaurHurt counts hits
 * and ends the fight with a death animation and an opening door. Throws spawn boxes that are held
 * at anchors and then launched at the player. Sounds play on short-lived AudioSources.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;
[System.Serializable]
public class TopSequence
: MonoBehaviour
{ public AnimationSetting climb = new AnimationSetting ();
  public AnimationSetting death = new AnimationSetting ();
  public AnimationSetting hurt = new AnimationSetting ();
  public AnimationSetting roar = new AnimationSetting ();
  public ThrowData throwData = new ThrowData ();
  public Animation animationTarget ;
  public Transform player ;
  public AudioSetting boxPop = new AudioSetting ();
  public AudioSetting release = new AudioSetting ();
  public int minotaurHealth = 3 ;
  public int cycle ;
  public Animation door ;
  public Renderer [ ] minotaurRenderers ;
  /// <summary>
  /// Set in Awake, so the last instance to wake is the one reachable here.
  /// </summary>
  public static TopSequence singleton ;
    public void Awake ()
    { singleton = this ;
      List < Renderer > minotaurRendererList = new List < Renderer > () ;
      // Only renderers enabled at load are recorded, so Play later reveals just those and leaves
      // disabled ones hidden.
      foreach ( Renderer r in animationTarget . GetComponentsInChildren < Renderer > () )
      { if ( r . enabled )
        { r . enabled = false ;
          minotaurRendererList . Add ( r ) ;
        }
      }
      minotaurRenderers = minotaurRendererList . ToArray () ;
    }
    public void Start () { }
    public void Play ()
    { if ( enabled ) return ;
      enabled = true ;
      PlayAudio ( transform . position, climb . audioSettings ) ;
      climb . CrossFade ( animationTarget ) ;
      foreach ( Renderer r in minotaurRenderers ) r . enabled = true ;
    }
    public void Update ()
    { if ( ! animationTarget . isPlaying )
      { if ( 2 <= cycle ) cycle = 0 ;
        switch ( cycle )
        { case 0 : Roar () ; break ;
          case 1 : Throw ( throwData ) ; break ;
        }
        cycle ++ ;
      }
    }
    public void Roar ()
    { PlayAudio ( animationTarget . transform . position, roar . audioSettings ) ;
      roar . CrossFade ( animationTarget ) ;
    }
    public IEnumerator MinotaurHurt ()
    { if ( cycle == 1 )
      { cycle = 2 ;
        minotaurHealth -- ;
        if ( minotaurHealth == 0 )
        { death . CrossFade ( animationTarget ) ;
          // Stops Update from starting new roars or throws. The coroutine keeps running through
          // the wait.
          enabled = false ;
          yield return new WaitForSeconds ( 10 ) ;
          Destroy ( animationTarget . gameObject ) ;
          door . Play () ;
        }
        else hurt . CrossFade ( animationTarget ) ;
      }
    }
    public void Throw ( ThrowData td )
    { if ( ! td . enabled ) return ;
      animationTarget . Play ( td . name ) ;
      PlayAudio ( animationTarget . transform . position, td . audioSettings ) ;
      for ( int i = 0 ; i < td . boxes . Length ; i ++ )
      { StartCoroutine ( Throw ( td, td . boxes [ i ] ) ) ;
      }
    }

    public IEnumerator Throw ( ThrowData td, ThrowBoxData tbd )
    { yield return new WaitForSeconds ( tbd . spawnDelay ) ;
      // Both scripts are switched off while the box sits at its anchor and are re-enabled at
      // launch.
      Rigidbody newBox = ( Rigidbody ) Instantiate ( tbd . prefab ) ;
      Transform t = newBox . transform ;
      BoxBreak boxBreak = newBox . gameObject . GetComponent < BoxBreak > () ;
      if ( boxBreak ) boxBreak . enabled = false ;
      MinotaurKiller minotaurKiller = newBox . gameObject . GetComponent < MinotaurKiller > () ;
      if ( minotaurKiller ) minotaurKiller . enabled = false ;
      if ( td . randomRotation ) t . rotation = Random . rotation ;
      t . parent = tbd . parent ;
      t . localPosition = Vector3 . zero ;
      StartCoroutine ( PlayAudio ( t . position, boxPop ) ) ;
      // The release time counts from the throw, so the hold time is release minus spawnDelay,
      // never below zero. For example, spawnDelay 0.5 and release 1.2 give a hold of 0.7 seconds.
      float tmr = Mathf.Max ( tbd . release - tbd . spawnDelay, 0 ) ;
      while ( 0 < tmr )
      { newBox . isKinematic = true ;
        tmr -= Time . deltaTime ;
      yield return null ;
      }
      // The box may have been destroyed while it was held. In that case nothing is launched.
      if ( ! newBox ) yield break ;
      StartCoroutine ( PlayAudio ( t . position, release ) ) ;
      newBox . isKinematic = false ;
      t . parent = null ;
      // The velocity aims at the player at td.magnitude, with a random per-axis offset added after
      // converting it through the creature's transform.
      Vector3 velocity = ( player . position - t . position) . normalized * td . magnitude ;
      Vector3 localSpaceRandomVelocity = new Vector3 () ;
      localSpaceRandomVelocity . x = Random . Range ( td . XRnd . x, td . XRnd . y ) ;
      localSpaceRandomVelocity . y = Random . Range ( td . YRnd . x, td . YRnd . y ) ;
      localSpaceRandomVelocity . z = Random . Range ( td . ZRnd . x, td . ZRnd . y ) ;
      localSpaceRandomVelocity = animationTarget . transform . InverseTransformDirection ( localSpaceRandomVelocity ) ;
      velocity += localSpaceRandomVelocity ;
      if ( boxBreak ) boxBreak . enabled = true ;
      if ( minotaurKiller ) minotaurKiller . enabled = true ;
      newBox . angularVelocity = Random . insideUnitSphere * Random . Range ( td . angularVelocityRnd . x, td . angularVelocityRnd . y ) ;
      newBox . velocity = velocity ;
    }

    public void PlayAudio ( Vector3 position, AudioSetting [ ] a )
    { for ( int i = 0 ; i < a . Length ; i ++ ) StartCoroutine ( PlayAudio ( position, a [ i ] ) ) ;
    }
    public IEnumerator PlayAudio ( Vector3 position, AudioSetting a )
    { if ( ! a . audioClip ) yield break ;
      GameObject ASGO = new GameObject ( "AnimationAudioSource" ) ;
      Transform t = ASGO . transform ;
      t . position = position ;
      t . parent = transform ;
      AudioSource audioSource = ASGO . AddComponent ( typeof ( AudioSource ) ) as AudioSource ;
      audioSource . clip = a . audioClip ;
      audioSource . pitch = a . pitch ;
      audioSource . volume = a . volume ;
      audioSource . rolloffMode = AudioRolloffMode . Linear ;
      audioSource . minDistance = a . minDistance ;
      audioSource . maxDistance = a . maxDistance ;
      // The delay is converted to samples at 44100 Hz.
      audioSource . Play ( ( ulong ) ( a . delay * 44100 ) ) ;
      // Waits out the delay plus the clip's duration at this pitch. For example, a 2-second clip
      // at pitch 2 with a 0.5 delay gives 1.5 seconds before the object is destroyed.
      yield return new WaitForSeconds ( a . delay + a . audioClip . length / a . pitch ) ;
      Destroy ( ASGO ) ;
    }
}
