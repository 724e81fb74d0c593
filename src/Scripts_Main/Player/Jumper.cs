/*
 * Drives a side-scrolling runner's player across three stage kinds (ground, water and sky), chosen
 * each frame from RunGameManager's NowStageKind, and also handles attacks, item pickups and a
 * blinking Muteki timer. Input arrives through MainActionStart and MainActionEnd, which only set
 * flags such as JumpFlg and JumpSlowFlg or start touch tracking; the per-stage Update and
 * FixedUpdate methods then act on those flags and apply forces or clamp velocity. Every frame a
 * downward raycast sets _grounded, which gates jump refills and the pull back toward
 * _initialPosition. Attack helpers raycast rightwards from GetAtkPoint and spawn projectiles and
 * short-lived sprites. SetPlayerData caches the Rigidbody2D and colliders, so it must run before
 * ChangeStage or any gravity change.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.Tools;
using System.Collections.Generic;

namespace MoreMountains.InfiniteRunnerEngine
{	
	/// <summary>
	/// Handles the player's jumping, stage movement, attacks and item pickups
	/// </summary>
	public class Jumper : MonoBehaviour
	{
		/// <summary>
		/// When true, Update counts MutekiTime down and blinks the sprite animation; it is cleared
		/// again once the timer runs out.
		/// </summary>
		[HideInInspector]
		public bool Muteki_Flg = false;
		/// <summary>
		/// Passed to the animation controller every frame from UpdateAllMecanimAnimators.
		/// </summary>
		public bool MutekiAnime_Flg = false;
		bool Gun_Flg = false;
		[HideInInspector]
		public bool Change_Gun_Flg;
		[HideInInspector]
		public bool Die_Flg;
		[HideInInspector]
		public float MutekiTime;

		protected Vector3 _initialPosition;
		protected bool _grounded = false;
				
		/// <summary>
		/// Every velocity read and write and every applied force goes through this interface rather
		/// than through a rigidbody directly.
		/// </summary>
		protected RigidbodyInterface _rigidbodyInterface;
		public bool ShouldResetPosition=true;
		public float ResetPositionSpeed=2f;
		protected Animator _animator;
		[HideInInspector]
		public SSAnimeControllerScript SSAnimeCSc;
		protected LayerMask _collisionMaskSave;
		/// <summary>
		/// Length of the downward ground raycast; a miss is reported as this same distance of 50.
		/// </summary>
		protected float _distanceToTheGroundRaycastLength=50.0f;
		/// <summary>
		/// The character counts as grounded only when the ground ray hits closer than this.
		/// </summary>
		protected float _groundDistanceTolerance=0.1f;
		
		public float CooldownBetweenJumps = 0f;
		public float JumpForce = 10.0f;
		public LayerMask GroundMask = 0;

		protected bool _jumping=false;
		
		/// <summary>
		/// Refilled to NumberOfJumpsAllowed on landing, on stage change and on a jump pad; Jump
		/// refuses to act when it reaches 0.
		/// </summary>
		public int _numberOfJumpsLeft = 0;	
		
		protected float _lastJumpTime=0f;
		public int NumberOfJumpsAllowed = 2;
		public bool JumpsAllowedWhenGroundedOnly=true;
		public float JumpReleaseSpeed=50f;
		public GameObject AtkFireObj;
		public GameObject PreLauncherObj;
		public GameObject PreRDObj;
		public GameObject PreGetGunItemParticle;
		public GameObject PreGetHeartItemParticle;
		public GameObject PreUseOYParticle;
		GameObject SecondJumpObj;
		Script_SpriteStudio_Root SecondJumpSSRoot;
		
		/// <summary>
		/// While true, gravity stays lowered (set to 0.5 by SetPlayerData or ChangeStage); the next
		/// landing or jump restores the stage gravity through SetGravityScale and clears it.
		/// </summary>
		private bool UekaraFuruFlg;
		/// <summary>
		/// Set by Jump or WaterUp and consumed in the next physics or stage update, which adds the
		/// upward force.
		/// </summary>
		private bool JumpFlg;
		/// <summary>
		/// Set each frame by the JumpSlow coroutine and consumed by StageGroundFixedUpdate to brake
		/// upward speed.
		/// </summary>
		private bool JumpSlowFlg;
		private Rigidbody2D Player_rigidbody;
		BoxCollider2D BCollider2d;
		CircleCollider2D CCollider2d;
		public SpriteRenderer SpRen;
		public SpriteRenderer SpSwRen;
		/// <summary>
		/// Shared scratch vector, filled field by field before each velocity write or effect
		/// placement, to avoid allocating a new vector every time.
		/// </summary>
		private Vector3 TempVector3;
		
		public GameObject PreWaitGage;
		GameObject NGUI_Parent;
		PlayerWaitGageScript PWaitGageSc;

		/// <summary>
		/// Extra offset added to every attack anchor in GetAtkPoint.
		/// </summary>
		Vector3 AtkPos_Sa;

		/// <summary>
		/// Second scratch vector, used by ResetPosition and the sky-stage movement.
		/// </summary>
		Vector3 TempResetVec;
		
		private SsAnimePointScript SSAnimePointSc;

		[HideInInspector]
		public bool BaseAnimeFlg;
				
		PlayerDataManagerScript PDataMSc;
		public GameObject PlayerAnimeObj;
		[HideInInspector]
		public Entity_SkinAnimeData.Param SkinAnimeD;
		[HideInInspector]
		public float JumpMaxY;

		RunGameManager RGManager;

		
		public Script_SpriteStudio_Root Shild_SSRoot;

		/// <summary>
		/// World Y of the touch on the previous sky-stage frame; -99999 means no touch is tracked,
		/// which is why the checks compare against -99998.
		/// </summary>
		float StartYPos;
		/// <summary>
		/// True between MainActionStart and MainActionEnd on the sky stage, while vertical dragging
		/// is active.
		/// </summary>
		bool MoveYFlg;

		Camera MCamera;

		public GameObject BufferAnimeObj;
		
		/// the distance to the ground
		public float DistanceToTheGround { get; protected set;}
			
		protected virtual void Awake()
		{
			// Runs before Start, so the rigidbody interface and animation controller are cached
			// before other objects' Start methods call into this one.
			Initialize ();
		}
				
		/// <summary>
		/// Called on Awake(), this method gets the rigidbody interface and the animation controller
		/// </summary>
		protected virtual void Initialize()
		{
			// Caches the rigidbody interface and the animation controller from this GameObject and
			// clears the reset scratch vector.
			_rigidbodyInterface = this.GetComponent <RigidbodyInterface>();
			SSAnimeCSc = GetComponent<SSAnimeControllerScript>();
			TempResetVec = new Vector3(0f,0f,0f);
			if (_rigidbodyInterface==null)
			{
				return;
			}
		}

		protected virtual void Start()
		{
			// RGManager is fetched first, because the weapon-type check below and
			// ReadAnimationData both read it.
			RGManager = RunGameManager.Instance;
			NGUI_Parent = GameObject.Find("/UI Root/Camera");
			MCamera = Camera.main;
			MoveYFlg = false;
			StartYPos = -99999f;

			// Counting the cooldown from now stops the first jump from being measured against time
			// zero.
			_lastJumpTime = Time.time;
			_numberOfJumpsLeft = NumberOfJumpsAllowed;
			JumpFlg = false;
			JumpSlowFlg = false;
			Change_Gun_Flg = false;
			TempVector3  = Vector3.zero;
			BufferAnimeObj.SetActive(false);

			// The second-jump effect is found by scene path, hidden at once, and given a callback
			// that hides it again whenever its animation finishes playing.
			SecondJumpObj = GameObject.Find("View/SecondJumpObj");
			GameObject TempJumpGo = SecondJumpObj.transform.FindChild("jump").gameObject;
			SecondJumpSSRoot = TempJumpGo.GetComponent<Script_SpriteStudio_Root>();
			SecondJumpSSRoot.FunctionPlayEnd = FunctionCallBackPlayEnd;
			SecondJumpSSRoot.HideSetForce(-1, true, false);

			// The wait gauge is spawned under the UI camera and made to follow this transform; it
			// is shown only when the active weapon type is RL.
			PWaitGageSc = NGUITools.AddChild(NGUI_Parent, PreWaitGage).GetComponent<PlayerWaitGageScript>();
			PWaitGageSc.SetWaitGagePosition(150f);
			PWaitGageSc.target = this.gameObject.transform;
			if(RGManager.GetActiveBukiType() == EN_BUKI_TYPE.RL)
			{
				this.PlayerWaitGageOnOff(true);
			}
			else
			{
				this.PlayerWaitGageOnOff(false);
			}

			// Must be assigned before ReadAnimationData, which reads skin and item tables from it.
			PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
			ReadAnimationData();
		}

		void ReadAnimationData()
		{
			// Chooses the skin animation row: water uses row 22, sky uses the SKIN_SKY row, and
			// every other stage uses the SkinKind of the equipped costume item.
			if(RGManager.NowStageKind == EN_STAGE_KIND.WATER)
			{
				SkinAnimeD = PDataMSc.ExSkinAnimeData.param[22];
			}
			else if(RGManager.NowStageKind == EN_STAGE_KIND.SKY)
			{
				SkinAnimeD = PDataMSc.ExSkinAnimeData.param[(int)EN_SKIN_KIND.SKIN_SKY];
			}
			else
			{
				int tint = (int)PDataMSc.ExItemData.param[(int)RGManager.PlayerData.CosItem].SkinKind;
				SkinAnimeD = PDataMSc.ExSkinAnimeData.param[tint];
			}

			// Loads the prefab named by AnimeBase from Resources and spawns it under
			// PlayerAnimeObj at zero local offset and unit scale.
			GameObject objectPrefab = Resources.Load(SkinAnimeD.AnimeBase) as GameObject;
			GameObject AnimeObj = GameObject.Instantiate(objectPrefab, PlayerAnimeObj.transform) as GameObject;
			AnimeObj.transform.localPosition = Vector3.zero;
			AnimeObj.transform.localScale = Vector3.one;

			SSAnimePointSc = AnimeObj.GetComponent<SsAnimePointScript>();

			// BaseAnimeFlg is true only for these two exact AnimeBase names.
			if(SkinAnimeD.AnimeBase == "silhouette_girl" || SkinAnimeD.AnimeBase == "fairy_girl")
			{
				BaseAnimeFlg = true;
			}
			else
			{
				BaseAnimeFlg = false;
			}

			SSAnimeCSc.SetSSAnimeControl(SSAnimePointSc);

			// If either of the first two weapon slots is SW, the katana animation is set up from
			// the same skin prefab.
			if(RGManager.PlayerData.BukiType[0] == EN_BUKI_TYPE.SW ||
			   RGManager.PlayerData.BukiType[1] == EN_BUKI_TYPE.SW)
			{
				RGManager.KatanaPlayerSc.SetKatanaAnime(objectPrefab, this.gameObject);
			}
		}

		/// <summary>
		/// Every frame, we compute the distance to the ground, determine if the character should be grounded or not, and update its animator
		/// </summary>
		protected virtual void Update()
		{	
			// Ground distance is computed first, so the animator, the position reset and the stage
			// update in this frame all see the fresh _grounded value.
			ComputeDistanceToTheGround ();
			UpdateAnimator ();
			ResetPosition ();
			CheckDeathConditions ();
			
			if(RGManager.NowStageKind == EN_STAGE_KIND.WATER)
			{
				StageWaterUpdate();
			}
			else if(RGManager.NowStageKind == EN_STAGE_KIND.SKY)
			{
				StageSkyUpdate();
			}
			else
			{
				StageGroundUpdate();
			}

			if(Muteki_Flg == true)
			{
				MutekiTime -= Time.deltaTime;
				// Blinks in 0.1 s steps: MutekiTime 1.25 gives (int)12.5 = 12, which is even, so
				// the sprite is hidden; 1.15 gives 11, which is odd, so it is shown.
				if((int)(MutekiTime * 10f)%2 == 0)
				{
					this.SSAnimeOnOff(false);
				}
				else
				{
					this.SSAnimeOnOff(true);
				}

				// On expiry both Muteki flags are cleared, the timer is clamped to 0, the layer is
				// switched back with PlayerLayerChange(false) and the sprite is left visible.
				if(MutekiTime <= 0f)
				{
					this.SetMutekiFlg(false);
					this.SetMutekiAnimeFlg(false);
					MutekiTime = 0f;
					this.PlayerLayerChange(false);
					this.SSAnimeOnOff(true);
				}
			}
			
			// Cleared at the end of every Update, so _jumping marks only a jump started since the
			// last Update finished.
			_jumping = false;
		}

		/// <summary>
		/// Dispatches the physics step by stage kind; the sky stage's physics method does nothing.
		/// </summary>
		protected virtual void FixedUpdate()
		{
			if(RGManager.NowStageKind == EN_STAGE_KIND.WATER)
			{
				StageWaterFixedUpdate();
			}
			else if(RGManager.NowStageKind == EN_STAGE_KIND.SKY)
			{
				StageSkyFixedUpdate();
			}
			else
			{
				StageGroundFixedUpdate();
			}
		}

        #region STAGE_GROUND

		protected virtual void StageGroundUpdate()
		{
            // The 0.1 s wait after a jump keeps a ray that still touches the ground in the
            // take-off frames from refilling the jump count.
            if (_grounded && !_jumping && (Time.time - _lastJumpTime > 0.1f))
			{
				// if the character is grounded and isn't jumping at this frame, we reset its jumps
				_numberOfJumpsLeft = NumberOfJumpsAllowed;

				if(UekaraFuruFlg == true)
				{
					SetGravityScale();
					UekaraFuruFlg = false;
				}
			}
		}

        /// <summary>
        /// Keeps the largest Y passed in unless kyousei is true, which overwrites it. For example,
        /// a stored 3 stays 3 after a call with 2 and becomes 2 after a call with 2 and kyousei
        /// true.
        /// </summary>
        public void SetJumpMaxY(float ty ,bool kyousei = false)
        {
			if(this.JumpMaxY < ty || kyousei == true)
			{
				this.JumpMaxY = ty;
			}
        }

		protected virtual void StageGroundFixedUpdate()
		{
			// Jump already zeroed the velocity, so this force starts from rest and each jump
			// reaches the same height.
			if (JumpFlg == true)
			{
				SetJumpMaxY(-99f,true);
				_rigidbodyInterface.AddForce(Vector3.up * JumpForce);
				JumpFlg = false;
			}
			if(JumpSlowFlg == true)
			{
				// Brakes upward speed by JumpReleaseSpeed per second without reversing it. For
				// example, vy 8 with speed 200 and a 0.02 s step gives 8 - 4 = 4, while vy 3 would
				// clamp to 0.
				if(_rigidbodyInterface.Velocity.y>0)
				{
					float speed_y = _rigidbodyInterface.Velocity.y - JumpReleaseSpeed * Time.deltaTime;
					if(speed_y < 0)
					{
						speed_y = 0;
					}
					TempVector3.x = _rigidbodyInterface.Velocity.x;
					TempVector3.y = speed_y;
					TempVector3.z = _rigidbodyInterface.Velocity.z;
					_rigidbodyInterface.Velocity = TempVector3;
				}
				JumpSlowFlg = false;
			}

			//VelocityReset
			float max_y = 4.2f;
			// Above the ceiling (4.2, or 6.6 when zoomed out) upward velocity is zeroed, so the
			// player cannot rise further but can still fall.
			if(RGManager.StageCtlSc.ZoomOutFlg == true)
			{
				max_y = 6.6f;
			}


			if (this.gameObject.transform.position.y > max_y)
			{
				if(_rigidbodyInterface.Velocity.y > 0)
				{
					TempVector3.x = _rigidbodyInterface.Velocity.x;
					TempVector3.y = 0;
					TempVector3.z = _rigidbodyInterface.Velocity.z;
					_rigidbodyInterface.Velocity = TempVector3;
				}
			}
		}

        #endregion

        #region STAGE_WATER

		protected virtual void StageWaterUpdate()
		{
			// On the water stage the jump force is applied in Update rather than in FixedUpdate.
			if(JumpFlg== true)
			{
				_rigidbodyInterface.AddForce(Vector3.up * JumpForce);
				JumpFlg = false;
			}
		}

		protected virtual void StageWaterFixedUpdate()
		{
			// Same upward-velocity cap as on the ground stage, with a lower ceiling of 2.5, or 4.2
			// when zoomed out.
			float max_y = 2.5f;
			if(RGManager.StageCtlSc.ZoomOutFlg == true)
			{
				max_y = 4.2f;
			}
			if (this.gameObject.transform.position.y > max_y)
			{
				if(_rigidbodyInterface.Velocity.y > 0)
				{
					TempVector3.x = _rigidbodyInterface.Velocity.x;
					TempVector3.y = 0;
					TempVector3.z = _rigidbodyInterface.Velocity.z;
					_rigidbodyInterface.Velocity = TempVector3;
				}
			}
		}

        #endregion

        #region STAGE_SKY

		protected virtual void StageSkyUpdate()
		{
			// While Die_Flg is set, the player sinks at 1 unit per second and touch input is
			// ignored.
			if(Die_Flg== true)
			{
				TempResetVec = this.transform.position;
				TempResetVec.y = this.transform.position.y - 1f * Time.deltaTime;
				this.transform.position = TempResetVec;
			}
			else
			{
			
				if(MoveYFlg== true)
				{
					// Moves the player by the change in the touch's world Y since the last frame,
					// so the drag is relative. For example, at y 1.8 with the touch moving from 0
					// to 0.5 the target becomes 2.3, which is clamped to the max of 2.
					if(StartYPos > -99998f)
					{
						Vector3 touch_pos = GodTouches.GodTouch.GetPosition();
						touch_pos.z = 0;
						Vector3 touch_world_pos = MCamera.ScreenToWorldPoint(touch_pos);	
						
						float move_y = touch_world_pos.y - StartYPos;
						TempResetVec = this.transform.position;
						TempResetVec.y = TempResetVec.y + move_y;
						
						float max_y = 2f;
						float min_y = -5f;
						if(RGManager.StageCtlSc.ZoomOutFlg == true)
						{
							max_y = 3.9f;
							min_y = -6.9f;
						}
						if(TempResetVec.y > max_y)
						{
							TempResetVec.y = max_y;
						}
						else if(TempResetVec.y < min_y)
						{
							TempResetVec.y = min_y;
						}
						
						this.transform.position = TempResetVec;
						// Stores this frame's touch Y so the next frame applies only the new
						// movement.
						StartYPos = touch_world_pos.y;
					}
				}
			}
		}
		protected virtual void StageSkyFixedUpdate()
		{
		}

        #endregion STAGE_SKY


		public void ResetGravity()
		{
			// this is optional code that lets the player wait a bit when reaching the top of a jump to "stretch" the moment
			if ((_rigidbodyInterface.Velocity.y<0))
			{
				// Zeroes the whole velocity, including X, and only while falling.
				_rigidbodyInterface.Velocity = Vector3.zero;
			}
		}

		/// <summary>
		/// Stores the level's initial position to be able to get the player back to it later on
		/// </summary>
		/// <param name="initialPosition">Initial position.</param>
		public void SetInitialPosition(Vector3 initialPosition)
		{
			_initialPosition = initialPosition;
		}

		public void ResetJumpNum()
		{
			_numberOfJumpsLeft = NumberOfJumpsAllowed;
		}

		public void SetMutekiFlg(bool tb)
		{
			Muteki_Flg = tb;
		}

		public void SetMutekiAnimeFlg(bool tb)
		{
			MutekiAnime_Flg = tb;
		}

		public bool GetMutekiFlg()
		{
			return Muteki_Flg;
		}

		public bool GetMutekiAnimeFlg()
		{
			return MutekiAnime_Flg;
		}

		public void SetGunFlg(bool tb)
		{
			Gun_Flg = tb;
		}

		public void SetDieFlg(bool tb)
		{
			Die_Flg = tb;
		}
		
		/// <summary>
		/// Sets the jump count and caches the Rigidbody2D and colliders that SetGravityScale,
		/// ChangeStage and the pickups rely on. With firest false, the player starts with gravity
		/// 0.5, no velocity and UekaraFuruFlg set, so normal gravity returns on the first landing
		/// or jump.
		/// </summary>
		public void SetPlayerData(int jump_ct , bool firest = true)
		{
			NumberOfJumpsAllowed = jump_ct;
			_numberOfJumpsLeft = NumberOfJumpsAllowed;
			Player_rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
			BCollider2d = this.gameObject.GetComponent<BoxCollider2D>();
			CCollider2d = this.gameObject.GetComponent<CircleCollider2D>();
			if(firest == false)
			{
				Player_rigidbody.gravityScale = 0.5f;
				UekaraFuruFlg =true;
				Player_rigidbody.velocity = Vector3.zero;
			}
			else
			{
				UekaraFuruFlg = false;
			}
		}

		/// <summary>
		/// Determines which animation state the character should be in, based on its current state
		/// </summary>
		protected virtual void UpdateAnimator()
		{
			if(SSAnimeCSc == null)
			{
				return;
			}
			UpdateAllMecanimAnimators();
		}

		protected virtual void UpdateAllMecanimAnimators()
		{
			// Sends the frame's movement and state flags to the animation controller, then drops
			// the one-frame Change_Gun_Flg.
			SSAnimeCSc.UpdateAnimeData(_jumping, _grounded, _rigidbodyInterface.Velocity.y, 
			                           MutekiAnime_Flg, Gun_Flg, Die_Flg, this.Change_Gun_Flg );
			Change_Gun_Flg = false;
		}

		/// <summary>
		/// Press handler: it does nothing once Die_Flg is set; water gives an upward push, sky
		/// starts tracking the touch, and every other stage tries a counted jump.
		/// </summary>
		public void MainActionStart()
		{
			if(Die_Flg == true)
			{
				return;
			}

			if(RGManager.NowStageKind == EN_STAGE_KIND.WATER)
			{
				WaterUp();
			}
			else if(RGManager.NowStageKind == EN_STAGE_KIND.SKY)
			{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_JUMP_SKY);
				Vector3 touch_pos = GodTouches.GodTouch.GetPosition();
				// Overwritten two lines below; the tracked start is the touch's world Y, with z
				// zeroed before conversion.
				StartYPos = touch_pos.y;
				touch_pos.z = 0;
				Vector3 touch_world_pos = MCamera.ScreenToWorldPoint(touch_pos);
				StartYPos = touch_world_pos.y;
				MoveYFlg = true;
			}
			else
			{
				Jump();
			}
		}


		/// <summary>
		/// Water pushes have no jump count or grounded check, so they can repeat on every press;
		/// the velocity is zeroed first so each push starts from rest.
		/// </summary>
		void WaterUp()
		{
			if(Die_Flg == true)
			{
				return;
			}
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_JUMP_WATER);
			_rigidbodyInterface.Velocity = Vector3.zero;
			JumpFlg = true;

			_lastJumpTime = Time.time;
			_jumping = true;

			if(UekaraFuruFlg == true)
			{
				SetGravityScale();
				UekaraFuruFlg = false;
			}
		}

		void Jump()
		{
			// Checks run in this order: grounded-only rule, jumps left, death, then the cooldown,
			// which applies only to jumps after the first since the last refill.
			if (JumpsAllowedWhenGroundedOnly && (!_grounded))
			{
				return;
			}

			if(_numberOfJumpsLeft == 0)
			{
				return;
			}

			if(Die_Flg == true)
			{
				return;
			}
			
			if ( (Time.time - _lastJumpTime < CooldownBetweenJumps) && (_numberOfJumpsLeft != NumberOfJumpsAllowed) )
			{
				// if there's a cooldown in effect, we do nothing and exit
				return;
			}
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_JUMP);

			// Any jump other than the first after a refill shows the second-jump effect at the
			// player's position.
			if(_numberOfJumpsLeft != NumberOfJumpsAllowed)
			{
				SecondJumpObj.transform.position = this.gameObject.transform.position;
				SecondJumpSSRoot.HideSetForce(-1, false, false);
				SecondJumpSSRoot.AnimationPlay(0, 1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE);
			}
			
			_numberOfJumpsLeft--;
			_rigidbodyInterface.Velocity = Vector3.zero;
			JumpFlg = true;

			_lastJumpTime = Time.time;
			_jumping = true;

			if(UekaraFuruFlg == true)
			{
				SetGravityScale();
				UekaraFuruFlg = false;
			}
		}

		/// <summary>
		/// Release handler: ground and water start JumpSlow to cut the rise short, while sky stops
		/// the drag and resets StartYPos to its sentinel.
		/// </summary>
		public void MainActionEnd()
		{
			if(RGManager.NowStageKind == EN_STAGE_KIND.WATER)
			{
				StartCoroutine(JumpSlow());
			}
			else if(RGManager.NowStageKind == EN_STAGE_KIND.SKY)
			{
				if(Die_Flg == true)
				{
					return;
				}

				MoveYFlg = false;
				StartYPos = -99999f;
			}
			else
			{
				StartCoroutine(JumpSlow());
			}
		}

		public IEnumerator JumpSlow()
		{
			// Sets JumpSlowFlg once per frame for as long as the player is still rising; the
			// physics step clears it each time it brakes.
			while(_rigidbodyInterface.Velocity.y>0)
			{
				JumpSlowFlg = true;
				yield return 0;
			}
		}

		/// <summary>
		/// Casts right from the attack point for 5 units (7.5 when zoomed out) against GroundMask.
		/// Only the first hit is examined, and the ref arguments are written only when it carries
		/// an accepted tag; with tama_flg false, TekiTamaAtkOkTag is not accepted.
		/// </summary>
		public bool CheckHitTeki(ref GameObject Teki_Go,ref Vector2 Hit_Pos,bool tama_flg = true)
		{
			RaycastHit2D TempHit2d;
			float Check_Dis = 5.0f;
			if(RGManager.StageCtlSc.ZoomOutFlg == true)
			{
				Check_Dis = 7.5f;
			}
			TempHit2d = Physics2D.Raycast(GetAtkPoint(), Vector2.right, Check_Dis, GroundMask);
			if (TempHit2d)
			{
				if(tama_flg == true)
				{
					if(TempHit2d.transform.CompareTag("TekiTag") || TempHit2d.transform.CompareTag("TekiTamaAtkOkTag") )
					{
						Teki_Go = TempHit2d.collider.gameObject;
						Hit_Pos = TempHit2d.point;
						return true;
					}
				}
				else
				{
					if(TempHit2d.transform.CompareTag("TekiTag"))
					{
						Teki_Go = TempHit2d.collider.gameObject;
						Hit_Pos = TempHit2d.point;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Unlike CheckHitTeki, any hit returns true: Teki_Go is the hit object for enemy tags and
		/// null otherwise, and Hit_Pos is always set. The range is 4.7, or 5.96 when zoomed out.
		/// </summary>
		public bool CheckHitObject(ref GameObject Teki_Go,ref Vector2 Hit_Pos)
		{
			RaycastHit2D TempHit2d;

			float Check_Dis = 4.7f;
			if(RGManager.StageCtlSc.ZoomOutFlg == true)
			{
				Check_Dis += 1.26f;
			}

			TempHit2d = Physics2D.Raycast(GetAtkPoint(), Vector2.right,  Check_Dis, GroundMask);

			if (TempHit2d)
			{
				if(TempHit2d.transform.CompareTag("TekiTag") || TempHit2d.transform.CompareTag("TekiTamaAtkOkTag") )
				{
					Teki_Go = TempHit2d.collider.gameObject;
					Hit_Pos = TempHit2d.point;
				}
				else
				{
					Teki_Go = null;
					Hit_Pos = TempHit2d.point;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Spawns the launcher projectile at the attack point with the current damage; the second
		/// SetDamage argument is true only for the EN_RL_GOLD weapon.
		/// </summary>
		public void CreateLauncher()
		{
			GameObject TempLauncher = (GameObject)Instantiate(
				PreLauncherObj, GetAtkPoint(), Quaternion.identity );

			PlayerLauncherScript TempLSc = TempLauncher.GetComponent<PlayerLauncherScript>();
			TempLSc.SetDamage(RGManager.GetAtkDamage(), RGManager.GetActiveBuki() == EN_BUKI_KIND.EN_RL_GOLD);
		}
		
		public void CreateRD()
		{
			// Spawns one projectile per ISubNum of the active weapon: index 0 at the attack point,
			// 1 offset 0.5 up and left, 2 offset 1 up and left, and any further ones back at the
			// attack point.
			int TempCt = RGManager.PlayerData.ISubNum[(int)RGManager.PlayerData.ActiveBukiNo];
			Vector3 TempPos;
			Vector3 BasePos = GetAtkPoint();
			for(int jj = 0;jj<TempCt;jj++)
			{
				if(jj == 1)
				{
					TempPos = BasePos + Vector3.up * 0.5f + Vector3.left * 0.5f;
				}
				else if(jj == 2)
				{
					TempPos = BasePos + Vector3.up * 1 + Vector3.left * 1 ;
				}
				else
				{
					TempPos = BasePos;
				}

				GameObject TempRD = (GameObject)Instantiate(
					PreRDObj, TempPos, Quaternion.identity );
				TempRD.transform.parent = this.gameObject.transform;

				PlayerTamaScript TempPTama = TempRD.GetComponent<PlayerTamaScript>();
				// The second value rises with the index: 0.5, 0.6, 0.7 for three projectiles.
				TempPTama.SetPlayerTamaData(RGManager.GetAtkDamage(), 0.5f + 0.1f * jj);
			}
		}
		
		public void CreateSwAtk(Vector2 hit_pos)
		{
			StartCoroutine (AtkSWFireDraw(hit_pos));
		}

		/// <summary>
		/// Runs the hit resolution and the muzzle flash as two separate coroutines.
		/// </summary>
		public void CreatePlayerTama(GameObject teki_go,Vector2 hit_pos , bool hit_flg = true)
		{
			StartCoroutine (PlayerTamaHit (teki_go, hit_pos , RGManager.GetAtkDamage(), hit_flg));
			StartCoroutine (AtkFireDraw ());
		}

		IEnumerator PlayerTamaHit(GameObject teki_go , Vector2 hit_pos , double damage , bool hit_flg)
		{
			if(hit_flg == true && teki_go != null)
			{
				// Enemy bullets tagged TekiTamaAtkOkTag are destroyed with an end particle; other
				// targets take damage through TekiScript, or through the sprite collider when
				// TekiScript is absent.
				if(teki_go.tag == "TekiTamaAtkOkTag")
				{
					Instantiate(RGManager.PreTekiEndParticleObj, teki_go.transform.position, Quaternion.identity);
					
					TekiAtkOkTamaScript TempTScript = teki_go.GetComponent<TekiAtkOkTamaScript>();
					if(TempTScript != null)
					{
						TempTScript.DestroyObje(0.05f);
					}
					else
					{
						GameObject.Destroy(teki_go);
					}
				}
				else
				{
					TekiScript TempTekiScript = teki_go.GetComponent<TekiScript>();

					if(TempTekiScript != null)
					{
						TempTekiScript.AtariTama(damage);
					}
					else
					{
						Script_SpriteStudio_Collider TempSClider = teki_go.GetComponent<Script_SpriteStudio_Collider>();
						if(TempSClider != null)
						{
							TempSClider.AtariKaraUketaFunc(damage);
						}
					}
				}
			}


			float Dis ;
			if(hit_flg == true)
			{
				if(teki_go != null)
				{
					// The hit particle is nudged 0.3 right when an enemy was hit, and pooled
					// particles that hit an enemy have their MovingObject disabled.
					TempVector3.x = hit_pos.x + 0.3f ;
				}
				else
				{
					TempVector3.x = hit_pos.x;
				}
				TempVector3.y = hit_pos.y;
				TempVector3.z = 0;

				GameObject TempObj = RGManager.PlayerPoolObj[(int)EN_POOL_OBJ.HIT_PA].GetInstance();	
				if(TempObj != null)
				{
					TempObj.transform.position = TempVector3;
				}
			
				if(teki_go != null && TempObj != null)
				{
					MovingObject TempMovingObj = TempObj.GetComponent<MovingObject>();
					TempMovingObj.enabled = false;
				}
				
				// The beam sprite's X scale is the distance from the attack point to the hit,
				// capped at 6; a miss draws the full 6. It stays visible for 0.05 s.
				Dis = Vector3.Distance(TempVector3, GetAtkPoint() );
			}
			else
			{
				Dis = 6f;
			}
			
			if(Dis > 6f)
			{
				Dis = 6f;
			}
			
			TempVector3.x = Dis;
			TempVector3.y = 1;
			TempVector3.z = 1;
			SpRen.gameObject.transform.position = GetAtkPoint();
			SpRen.gameObject.transform.localScale = TempVector3;
			SpRen.enabled = true;
			yield return new WaitForSeconds ( 0.05f );
			SpRen.enabled = false;
		}

		private IEnumerator AtkSWFireDraw(Vector2 hit_pos)
		{

			// Aims the katana 0.8 left of the hit point; the beam length is measured before the
			// target is lowered by 0.5 for the katana action.
			TempVector3.x = hit_pos.x - 0.8f ;
			TempVector3.y = hit_pos.y;
			TempVector3.z = 0;
			float Dis = Vector3.Distance(TempVector3, GetAtkPoint() );
			TempVector3.y -= 0.5f;
			RGManager.KatanaPlayerSc.StartKatanaAction(TempVector3);
			RGManager.KatanaAtkHaniSc.Damage = RGManager.GetAtkDamage();
			RGManager.KatanaAtkHaniSc.HaniOn();
			//SE
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_ATK_SW);
			
			TempVector3.x = Dis;
			TempVector3.y = 1;
			TempVector3.z = 1;
			SpSwRen.gameObject.transform.position = GetAtkPoint();
			SpSwRen.gameObject.transform.localScale = TempVector3;
			SpSwRen.enabled = true;
			yield return new WaitForSeconds ( 0.1f );
			SpSwRen.enabled = false;
		}

		private IEnumerator AtkFireDraw()
		{
			AtkFireObj.transform.position = GetAtkPoint();
			AtkFireObj.SetActive(true);
			yield return new WaitForSeconds ( 0.09f );
			AtkFireObj.SetActive(false);

		}
		/// <summary>
		/// Plays the reload sound, gives the weapon through RGManager and spawns the pickup
		/// particle at the item's position.
		/// </summary>
		private void GetBukiItem(EN_BUKI_TYPE btype,Vector3 p_pos)
		{
			RGManager.ReloadSoundPlay(btype);

			RGManager.GetGunItem(btype);
			
			Instantiate(
				PreGetGunItemParticle, p_pos, Quaternion.identity );
		}

		private void OnTriggerEnter2D(Collider2D collidingObject)
		{			
			// Picked-up items are deactivated rather than destroyed; weapon and heart items return
			// at once, and coins add points at the end.
			if (collidingObject.gameObject.CompareTag("BukiItemTag"))
			{
				BukiItemScript TempBItem = collidingObject.gameObject.GetComponent<BukiItemScript>();
				if(TempBItem != null)
				{
					GetBukiItem(TempBItem.BukiItemType , collidingObject.transform.position);
				}
				collidingObject.gameObject.SetActive(false);
				
				return;
			}
			else if (collidingObject.gameObject.CompareTag("HeartTag"))
			{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_HEAL);

				GameObject TempParticle = (GameObject)Instantiate(
					PreGetHeartItemParticle, collidingObject.transform.position, Quaternion.identity );;
				TempParticle.transform.parent = this.gameObject.transform;
				TempParticle.transform.localPosition = new Vector3(0.1f,0.7f , 0f);
				RGManager.GetHeartItem();
				
				collidingObject.gameObject.SetActive(false);
				return;
			}
			else if(collidingObject.gameObject.CompareTag("CoinItemTag"))
			{
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_COIN,true);


				GameObject TempObj = RGManager.PlayerPoolObj[(int)EN_POOL_OBJ.COIN_GET_PA].GetInstance();    
				if(TempObj != null)
				{
					TempObj.transform.position = collidingObject.transform.position;
				}
				collidingObject.gameObject.SetActive(false);
				
				// The score is computed after the coin is deactivated and assumes it carries a
				// CoinItemScript.
				ulong TempCoinScore = GetCoinScore(collidingObject.GetComponent<CoinItemScript>().CoinKind);
				RGManager.AddPoints(TempCoinScore);
			}
		}

		/// <summary>
		/// Scales the manager's current coin score: silver ×10, gold ×50, others ×1, with a floor
		/// of 1. For example, a base of 3 gives silver 30 and gold 150, and a base of 0 gives 1.
		/// Silver and gold also bump the stage coin counters.
		/// </summary>
		private ulong GetCoinScore(EN_COIN_KIND coin_kind)
		{
			ulong TempScore;

			ulong INow_point = 0;
			RGManager.GetCoinScore(ref INow_point);
			
			if(coin_kind == EN_COIN_KIND.EN_SILVER)
			{
				RGManager.GetStageSCoinNum++;
				TempScore = INow_point * 10; 
			}
			else if(coin_kind == EN_COIN_KIND.EN_GOLD)
			{
				RGManager.GetStageGCoinNum++;
				TempScore = INow_point * 50; 
				RGManager.GoldCoinNum++;
			}
			else
			{
				TempScore = INow_point; 
			}

			if(TempScore < 1)
			{
				TempScore = 1;
			}
			
			return TempScore;
		}
		

		
		/// <summary>
		/// Callback from the second-jump effect at the end of its animation; it hides the effect so
		/// it can be replayed on the next extra jump.
		/// </summary>
		public bool FunctionCallBackPlayEnd (Script_SpriteStudio_Root InstanceRoot , GameObject ObjectControl)
		{	
			SecondJumpSSRoot.HideSetForce(-1, true, false);
			return true;
		}

		/// <summary>
		/// Restores the stage's normal gravity: water 1, sky 0, ground 3.
		/// </summary>
		void SetGravityScale()
		{
			if(RGManager.NowStageKind == EN_STAGE_KIND.WATER)
			{
				Player_rigidbody.gravityScale = 1;
			}
			else if(RGManager.NowStageKind == EN_STAGE_KIND.SKY)
			{
				Player_rigidbody.gravityScale = 0;
			}
			else
			{
				Player_rigidbody.gravityScale = 3;
			}
		}

        /// <summary>
        /// Applies per-stage physics (jump force, gravity, braking speed, drag, reset speed) and
        /// collider shapes, then refills jumps and stops all motion. On the ground with dflg true,
        /// gravity drops to 0.5 and UekaraFuruFlg is kept, so the first landing or jump restores 3;
        /// in every other case the flag is cleared.
        /// </summary>
        public void ChangeStage(EN_STAGE_KIND skind , bool dflg = false)
        {
			if(skind == EN_STAGE_KIND.WATER)
			{
				this.JumpForce = 7f;
				Player_rigidbody.gravityScale = 1;
				this.JumpReleaseSpeed = 50f;
				Player_rigidbody.drag = 4f;
				this.ResetPositionSpeed = 2f;
				
				CCollider2d.enabled = true;
				BCollider2d.offset = new Vector2(0.05f,0.53f);
				BCollider2d.size = new Vector2(0.2f,0.86f);
				CCollider2d.enabled = true;
				Player_rigidbody.isKinematic = false;
			}
			else if(skind == EN_STAGE_KIND.SKY)
			{
				this.JumpForce = 10.5f;
				Player_rigidbody.gravityScale = 0;
				this.JumpReleaseSpeed = 50f;
				Player_rigidbody.drag = 0f;
				this.ResetPositionSpeed = 10f;

				CCollider2d.enabled = false;
				BCollider2d.offset = new Vector2(0.05f,0.6f);
				BCollider2d.size = new Vector2(0.2f,0.6f);
				CCollider2d.enabled = false;
				Player_rigidbody.isKinematic = false;
			}
			else
			{
				this.JumpForce = 12f;
				if(dflg == true)
				{
					Player_rigidbody.gravityScale = 0.5f;
				}
				else
				{
					Player_rigidbody.gravityScale = 3;
				}
				this.JumpReleaseSpeed = 200f;
				Player_rigidbody.drag = 0f;
				this.ResetPositionSpeed = 2f;

				BCollider2d.offset = new Vector2(0.05f,0.53f);
				BCollider2d.size = new Vector2(0.2f,0.86f);
				CCollider2d.enabled = true;
				Player_rigidbody.isKinematic = false;
			}

			this._numberOfJumpsLeft = this.NumberOfJumpsAllowed;
			this._rigidbodyInterface.Velocity = Vector3.zero;

			if(skind != EN_STAGE_KIND.GROUND || dflg == false)
			{
				this.UekaraFuruFlg = false;
			}

        }

		/// <summary>
		/// Raycasts to the ground to compute the distance to it, then determines whether the character is grounded.
		/// </summary>
		void ComputeDistanceToTheGround()
		{
			if (_rigidbodyInterface.Is2D)
			{
				// Casts 50 units down against the Ground, BlockLayer and TamaYukaLayer layers; a
				// miss records the full 50, so the character is never grounded in mid-air.
				RaycastHit2D hit2d=MMDebug.RayCast(transform.position,Vector2.down,_distanceToTheGroundRaycastLength,(1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("BlockLayer") | 1 << LayerMask.NameToLayer("TamaYukaLayer")  ),true,Color.gray,true);
				if (hit2d)
				{	
					DistanceToTheGround=hit2d.distance;
				}
				else
				{
					DistanceToTheGround=50f;
				}
				_grounded=(DetermineIfGroudedConditionsAreMet());
			}

			if (_rigidbodyInterface.Is3D)
			{
				RaycastHit hit=MMDebug.Raycast3D(this.transform.position,Vector2.down,_distanceToTheGroundRaycastLength,(1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("BlockLayer") | 1 << LayerMask.NameToLayer("TamaYukaLayer")  ),true,Color.green,true);
				if (hit.transform!=null)
				{
					DistanceToTheGround=hit.distance;
				}
				else
				{
					DistanceToTheGround=50f;
				}	
				_grounded=(DetermineIfGroudedConditionsAreMet());
			}
		}

		protected virtual bool DetermineIfGroudedConditionsAreMet()
		{
			// The sky stage never reports grounded, so it never refills jumps or pulls back while
			// grounded.
			if((RGManager.NowStageKind != EN_STAGE_KIND.GROUND) && (RGManager.NowStageKind != EN_STAGE_KIND.WATER))
			{
				return false;
			}
			
			if(DistanceToTheGround < _groundDistanceTolerance)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Pulls the character horizontally toward _initialPosition by setting a velocity
		/// proportional to the gap. For example, starting at x -3 and now at -4 with speed 2 gives
		/// vx = 2; on the ground stage this happens only while grounded, and vertical motion is
		/// kept.
		/// </summary>
		protected void ResetPosition()
		{
			if (ShouldResetPosition)
			{
				if(RGManager.NowStageKind == EN_STAGE_KIND.GROUND)
				{
					// on the ground stage, the character is only brought back to its initial position while grounded
					if (_grounded)
					{
						// we compute the horizontal velocity towards the initial position, we don't change the character's position directly
						TempResetVec.x = (_initialPosition.x - transform.position.x)*ResetPositionSpeed;
						TempResetVec.y = _rigidbodyInterface.Velocity.y;
						TempResetVec.z = _rigidbodyInterface.Velocity.z;
						_rigidbodyInterface.Velocity = TempResetVec;
					}
				}
				else
				{
					// we compute the horizontal velocity towards the initial position, we don't change the character's position directly
					TempResetVec.x = (_initialPosition.x - transform.position.x)*ResetPositionSpeed;
					TempResetVec.y = _rigidbodyInterface.Velocity.y;
					TempResetVec.z = _rigidbodyInterface.Velocity.z;
					_rigidbodyInterface.Velocity = TempResetVec;
				}
			}
		}

		/// <summary>
		/// Determines whether or not the character should get killed due to its position
		/// </summary>
		void CheckDeathConditions()
		{
			// The level manager decides from the character's bounds whether it is out of play; if
			// so, RGManager kills the character.
			if (LevelManager.Instance.CheckDeathCondition(GetPlayableCharacterBounds()))
			{
				RGManager.KillCharacter(this, 100, true, true);
			}
		}

		Bounds GetPlayableCharacterBounds()
		{
			// Prefers the 2D collider's bounds and falls back to the renderer's.
			if (GetComponent<Collider2D>()!=null)
			{
				return GetComponent<Collider2D>().bounds;
			}
			return GetComponent<Renderer>().bounds;
		}

		/// <summary>
		/// Kills the character.
		/// </summary>
		public void Die()
		{
			Destroy (this.gameObject);
		}

		public void ColliderOnOff(bool tb)
		{
			this.GetComponent<BoxCollider2D>().enabled = tb;
			this.GetComponent<CircleCollider2D>().enabled  = tb;
		}

		/// <summary>
		/// Switches between layers 14 and 13; Update calls it with false when the Muteki timer
		/// ends.
		/// </summary>
		public void PlayerLayerChange(bool mflg)
		{
			if(mflg == true)
			{
				this.gameObject.layer = 14;
			}
			else
			{
				this.gameObject.layer = 13;
			}
		}

		public void SSAnimeOnOff(bool tb)
		{
			// The root's hide flag is the inverse of tb, and the arm visibility follows tb.
			SSAnimePointSc.SSRoot_Hontai.HideSetForce(-1, !tb, false);
			SSAnimeCSc.ArmViewOnOff(tb);
		}
		
		public void PlayerWaitGageOnOff(bool tb)
		{
			// Showing or hiding the gauge also resets its fill to 0.
			PWaitGageSc.WaitGageOnOff(tb);
			PWaitGageSc.SetWaitGage(0f);
		}

		public void SetPlayerWaitGage(float tf)
		{
			PWaitGageSc.SetWaitGage(tf);
		}

		public void PlayerAnimeRun()
		{
			SSAnimeCSc.RunAnimeStart();
		}

		/// <summary>
		/// True when the jumps used since the last refill number an even count above zero. For
		/// example, with 2 allowed and 0 left, 2 were used, giving true; with 1 left, 1 was used,
		/// giving false.
		/// </summary>
		public bool CheckSecondJump()
		{
			bool tb = false;
			if(_numberOfJumpsLeft != NumberOfJumpsAllowed)
			{
				int tint = NumberOfJumpsAllowed - _numberOfJumpsLeft;

				if(tint %2 == 0)
				{
					tb = true;
				}
			}

			return tb;

		}

		public void SetAtkPos_Sa(Vector3 sa_vec)
		{
			AtkPos_Sa = sa_vec;
		}
			

		/// <summary>
		/// Refills jumps, stops motion and launches: kind 0 straight up at 1.7× JumpForce (20.4 for
		/// a force of 12), kind 1 diagonally at 0.2× and 1.3× (2.4, 15.6). Any other kind only
		/// refills and stops.
		/// </summary>
		public void JumpDaiOn(int jump_kind)
		{
			_numberOfJumpsLeft = NumberOfJumpsAllowed;
			_rigidbodyInterface.Velocity = Vector3.zero;
			if(jump_kind == 0)
			{
				_rigidbodyInterface.AddForce(Vector3.up * (JumpForce * 1.7f));
			}
			else if(jump_kind == 1)
			{
				_rigidbodyInterface.AddForce(new Vector3(JumpForce * 0.2f ,JumpForce * 1.3f ,0f ));
			}
		}

		public Vector3 GetAtkPoint()
		{
			Vector3 tvec;
			// Picks the attack anchor: the main point during JUMP_START2, the left point for RL
			// weapons, otherwise the right point, each shifted by AtkPos_Sa.
			if(SSAnimeCSc.Now_AnimeAction == EN_ANIME_ACTION.JUMP_START2 )
			{
				tvec = SSAnimePointSc.AtkPoint_Obj.transform.position + AtkPos_Sa;
			}
			else if(RGManager.GetActiveBukiType() == EN_BUKI_TYPE.RL)
			{
				tvec = SSAnimePointSc.AtkPoint_LeftObj.transform.position + AtkPos_Sa;
			}
			else
			{
				tvec = SSAnimePointSc.AtkPoint_RightObj.transform.position + AtkPos_Sa;
			}
			return tvec;
		}

		public void OY_Used_Particle()
		{
			// The particle is parented to the player, so it follows the player while it plays.
			GameObject TempParticle = (GameObject)Instantiate(
				PreUseOYParticle, this.gameObject.transform.position, Quaternion.identity );;
			TempParticle.transform.parent = this.gameObject.transform;
		}
	}
}
