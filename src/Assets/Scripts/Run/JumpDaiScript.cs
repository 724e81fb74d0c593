/*
 * When an object tagged Player enters the trigger, its Jumper gets JumpKind, and a named animation
 * and a sound may play. An object tagged TamaDestroyTag destroys this object instead.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class JumpDaiScript : MonoBehaviour {

	public	int		JumpKind;
	public Script_SpriteStudio_Root	SSRoot;
	public string	JumpAnimeName = string.Empty;

	void OnTriggerEnter2D( Collider2D other ) {
		if ( other.gameObject.CompareTag( "Player" ) ) {
			Jumper jumper = other.gameObject.GetComponent<Jumper>();
			// A player object without a Jumper is ignored.
			if ( jumper == null ) { return; }
			jumper.JumpDaiOn(JumpKind);

			// With an empty JumpAnimeName the jump still applies, but no animation or sound plays.
			if ( !string.IsNullOrEmpty( JumpAnimeName ) ) {
				int AnimeNum = SSRoot.IndexGetAnimation( JumpAnimeName );
				SSRoot.AnimationPlay( AnimeNum , 1 , -1 , 0 , Script_SpriteStudio_Root.PlayStyle.NO_CHANGE , string.Empty  ,  int.MinValue , string.Empty , int.MaxValue );
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_JUMPDAI , false );
			}
		}
		else if (other.gameObject.CompareTag("TamaDestroyTag"))
		{
			Destroy (this.gameObject);
		}
	}
}
