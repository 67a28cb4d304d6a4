/*
 * Drives a puzzle block's Animator through a fixed set of named parameters. Each public Play/Stop
 * method first passes IsValidAnimator, then sets a bool or fires a trigger, and then calls a
 * virtual hook that a subclass can override to add its own visuals. Init has to run first: it
 * stores the controller, resets every parameter, runs OnInit, restores full alpha and the default
 * scale, and starts the 0.2 s timer that guards IsScaleInited. ClearAllAnimation also records
 * whether the controller has the optional RespawnTurn and IsSpecialExplosion parameters, and the
 * respawn and special-explosion methods act on those flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MagneticPuzzle{
	public class BlockAnimationBase : MonoBehaviour {

		/// <summary>
		/// Assigned only in Init, so it stays null until then, and any hook that reads
		/// blockController needs Init to have run.
		/// </summary>
		BlockController m_blockController;
		Transform m_selfTransform;
		GameObject m_selfGameObject;
		/// <summary>
		/// Public so it can be wired in the editor; Awake looks it up on the same GameObject only
		/// when it is left empty.
		/// </summary>
		public Animator m_animator;
		/// <summary>
		/// Cleared when Init starts and set again 0.2 s later by OnScaleInited.
		/// </summary>
		public bool m_isScaleInited;
		public static Vector3 BlockAnimationDefaultScale = new Vector3(0.52f, 0.52f, 1f);

		/// <summary>
		/// Mirrors the animator's IsFaceSide bool: set to true by ClearAllAnimation and changed
		/// afterwards only by IsFaceSideOn and IsFaceSideOff.
		/// </summary>
		public bool m_isFaceSide = true;

		/// <summary>
		/// Set by the parameter scan in ClearAllAnimation, so these stay false until that scan has
		/// run with a valid animator.
		/// </summary>
		bool m_haveRespawnWait;
		bool m_haveSpecialExplosion;

		/// <summary>
		/// When true, the explosion and clear methods write a log line.
		/// </summary>
		public bool m_isDebug;

		public BlockController blockController{
			get {
				return m_blockController;
			}
		}

		public Transform SelfTransform{
			get {
				if(m_selfTransform == null)
				{
					m_selfTransform = transform;
				}
				return m_selfTransform;
			}
		}
		public GameObject SelfGameObject{
			get {
				if(m_selfGameObject == null)
				{
					m_selfGameObject = gameObject;
				}
				return m_selfGameObject;
			}
		}

		/// <summary>
		/// An auto-property here; BlockAnimationSprite replaces it with a getter that returns its
		/// own renderer.
		/// </summary>
		public virtual SpriteRenderer mainSprite {
			get;
			set;
		}

		public void Awake()
		{
			if(m_animator == null)
			{
				m_animator = GetComponent<Animator>();
			}			
		}


		public void ChangeImageScale(Vector3 scale)
		{
			SelfTransform.localScale = scale;
		}

		public virtual void ChangeBlockColor(Color color)
		{

		}
		public virtual void ChangeBlockAlpha(float alpha)
		{

		}

		public bool IsScaleInited { get {return m_isScaleInited;}}

		/// <summary>
		/// ClearAllAnimation runs before OnInit, so the hook sees reset parameters and fresh
		/// capability flags, and alpha and scale are applied after the hook, so they win over
		/// anything the hook sets.
		/// </summary>
		public void Init(BlockController blockController)
		{
			m_blockController = blockController;
			ClearAllAnimation();
			OnInit();
			ChangeBlockAlpha(1f);
			ChangeImageScale(BlockAnimationDefaultScale);
			// A second Init does not stop the first coroutine: with Init at 0 s and again at 0.1
			// s, the flag turns true at 0.2 s, not 0.3 s.
			StartCoroutine(OnScaleInited());
		}

		IEnumerator OnScaleInited()
		{
			m_isScaleInited = false;
			yield return new WaitForSeconds(0.2f);
			m_isScaleInited = true;
		}

		protected virtual void OnInit(){}

		//Idle 호출
		public void PlayIdle(){
			if(!IsValidAnimator())
			{
				return;
			}
			m_animator.Play(0);
			OnPlayIdle();
		}
		public virtual void OnPlayIdle(){}
	
		//드래그
		public void PlayDragging(){
			if(!IsValidAnimator())
			{
				return;
			}
			m_animator.SetBool("IsDragging", true);
			OnPlayDragging();
		}		
		public virtual void OnPlayDragging(){}

		//드래그 종료
		public void StopDragging(){
			if(!IsValidAnimator())
			{
				return;
			}
			m_animator.SetBool("IsDragging", false);
			OnStopDragging();
		}		
		public virtual void OnStopDragging(){}

		//리딩
		public void PlayLanding(){
			if(!IsValidAnimator())
			{
				return;
			}
			m_animator.SetTrigger("OnLanding");
			OnPlayLanding();
		}		
		protected virtual void OnPlayLanding(){}
		
		//낙하
		public void PlayDropping(){
			if(!IsValidAnimator())
			{
				return;
			}
			m_animator.SetBool("IsDropping", true);
			OnPlayDropping();
		}		
		protected virtual void OnPlayDropping(){}
		
		//낙하 종료
		public void StopDropping(){
			if(!IsValidAnimator())
			{
				return;
			}
			m_animator.SetBool("IsDropping", false);
			OnStopDropping();
		}		
		protected virtual void OnStopDropping(){}

		/// <summary>
		/// If the last parameter scan found no IsSpecialExplosion, this plays the ordinary
		/// explosion instead, and before the first scan that is always the case; the fallback runs
		/// its own animator check.
		/// </summary>
		public void PlaySpecialExplosion()
		{
			if(!m_haveSpecialExplosion)
			{
				PlayExplosion();
				return;
			}
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsSpecialExplosion", true);
			OnPlaySpecialExplosion();
		}
		protected virtual void OnPlaySpecialExplosion(){}
		
		/// <summary>
		/// Uses the same fallback as PlaySpecialExplosion, so a stop always pairs with the
		/// explosion variant that was actually started.
		/// </summary>
		public void StopSpecialExplosion()
		{
			if(!m_haveSpecialExplosion)
			{
				StopExplosion();
				return;
			}
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsSpecialExplosion", false);
			OnStopSpecialExplosion();
		}		
		protected virtual void OnStopSpecialExplosion(){}

		//폭발 시작
		public void PlayExplosion(){
			if(!IsValidAnimator())
			{
				return;
			}		
			if(m_isDebug)	Debug.Log("PlayExplosion");
			m_animator.SetBool("IsExplosion", true);
			OnPlayExplosion();
		}		
		protected virtual void OnPlayExplosion(){}
		
		//폭발 종료
		public void StopExplosion(){
			if(!IsValidAnimator())
			{
				return;
			}	
			if(m_isDebug)	Debug.Log("StopExplosion");
			m_animator.SetBool("IsExplosion", false);
			OnStopExplosion();
		}		
		protected virtual void OnStopExplosion(){}

		//블럭에 충격
		public void PlayDamage()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsDamage", true);
			OnPlayDamage();
		}
		protected virtual void OnPlayDamage(){}
		
		public void StopDamage()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsDamage", false);
			OnStopDamage();
		}		
		protected virtual void OnStopDamage(){}
		
		//딜레이 폭발
		public void PlayDelayExplosion()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsEffectDelay", true);
			OnPlayDelayExplosion();
		}		
		protected virtual void OnPlayDelayExplosion(){}
		
		public void StopDelayExplosion()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsEffectDelay", false);
			OnStopDelayExplosion();
		}
		protected virtual void OnStopDelayExplosion(){}

		//안움직일때
		public void PlayNotMoving() {
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsNotMoving", true);
			OnPlayNotMoving();
		}		
		protected virtual void OnPlayNotMoving(){}

		//시간블럭이랑 연결되어있음
		public void PlayHugTimeGroup()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			OnPlayHugTimeGroup();
		}		
		protected virtual void OnPlayHugTimeGroup(){}

		public void PlayCreateBlock()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetTrigger("OnCreateBlock");
			OnPlayCreateBlock();
		}
		protected virtual void OnPlayCreateBlock(){}

		public void StopHugTimeGroup()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			OnStopHugTimeGroup();
		}		
		public virtual void OnStopHugTimeGroup(){}	

		
		/// <summary>
		/// Both capability flags are cleared before the scan, so a controller that lacks a
		/// parameter it used to have is picked up on the next call.
		/// </summary>
		public void ClearAllAnimation() 
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			if(m_isDebug) Debug.Log("ClearAllAnimation");
			m_haveRespawnWait = false;
			m_haveSpecialExplosion = false;
			// Only RespawnTurn and IsSpecialExplosion are looked up; the bools below are written
			// without checking that they exist.
			for(int i = 0 ; i < m_animator.parameters.Length ; ++i)
			{
				if(m_animator.parameters[i].name == "RespawnTurn")
				{
					m_animator.SetInteger("RespawnTurn", 0);
					m_haveRespawnWait = true;
				}
				else if(m_animator.parameters[i].name == "IsSpecialExplosion")
				{
					m_animator.SetBool("IsSpecialExplosion", false);
					m_haveSpecialExplosion = true;
				}
			}
			m_animator.SetBool("IsDragging", false);
			m_animator.SetBool("IsDropping", false);
			m_animator.SetBool("IsNotMoving", false);
			m_animator.SetBool("IsConnected", false);
			m_animator.SetBool("IsEffectDelay", false);
			// IsFaceSide goes back to true, not false, and m_isFaceSide follows it, so a later
			// IsFaceSideOn does nothing until IsFaceSideOff has run.
			m_animator.SetBool("IsFaceSide", true);
			m_animator.SetBool("IsExplosion", false);
			m_animator.SetBool("IsDamage", false);
			m_isFaceSide = true;
			OnClearAllAnimation();
		}		
		protected virtual void OnClearAllAnimation(){}	
		
		public void PlayRestoreHP(){
			if(!IsValidAnimator())
			{
				return;
			}	
			OnPlayRestoreHP();
		}		
		protected virtual void OnPlayRestoreHP(){}

		/// <summary>
		/// The turn is written only when the controller has RespawnTurn; the hook runs either way.
		/// </summary>
		public void PlayRespawnWait(int turn)
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			if(m_haveRespawnWait)
			{
				m_animator.SetInteger("RespawnTurn", turn);
			}
			OnPlayRespawnWait();
		}
		protected virtual void OnPlayRespawnWait(){}

		public void PlayBlockRotten() {
			if(!IsValidAnimator())
			{
				return;
			}	
			OnPlayBlockRotten();
		}		
		protected virtual void OnPlayBlockRotten(){}

		public void PlayBlockUnrotten(){
			if(!IsValidAnimator())
			{
				return;
			}	
			OnPlayBlockUnrotten();
		}		
		protected virtual void OnPlayBlockUnrotten(){}

		//연결되서 빛남
		public void PlayConnecting(){
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsConnected", true);
			OnPlayConnecting();
		}		
		protected virtual void OnPlayConnecting(){}
		public void StopConnecting() {
			if(!IsValidAnimator())
			{
				return;
			}	
			m_animator.SetBool("IsConnected", false);
			OnStopConnecting();
		}
		protected virtual void OnStopConnecting(){}

		//안면 효과 시작
		public void IsFaceSideOn() {
			if(!IsValidAnimator())
			{
				return;
			}	
			if(!m_animator.GetBool("IsFaceSide"))
			{
				m_animator.SetBool("IsFaceSide", true);
				m_animator.SetTrigger("OnFaceSideOn");
				m_isFaceSide = true;
			}
		}	
		
		//안면 효과 사라짐
		public void IsFaceSideOff() {
			if(!IsValidAnimator())
			{
				return;
			}	
			if(m_animator.GetBool("IsFaceSide"))
			{
				m_animator.SetBool("IsFaceSide", false);
				m_animator.SetTrigger("OnFaceSideOff");
				m_isFaceSide = false;
			}
		}

		//빌드업 시작
		public void PlayForming()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			OnPlayForming();
		}
		protected virtual void OnPlayForming(){}
		
		//빌드업 끝
		public void StopForming()
		{
			if(!IsValidAnimator())
			{
				return;
			}	
			OnStopForming();
		}
		protected virtual void OnStopForming(){}	
		
		//블록 완전히 없어지기 전 한번 호출
		public virtual void WillDestroy(){
		}

		public virtual void OnRefreshStatus(){
		}

		/// <summary>
		/// Returns false when the animator is missing, inactive or disabled, or has no controller.
		/// An animator that is not yet initialized is rebound and played, and then counts as valid,
		/// so the caller's parameter change lands on a bound animator.
		/// </summary>
		bool IsValidAnimator(){
			if(m_animator==null)
			{
				return false;
			}
			if(!m_animator.isActiveAndEnabled)
			{
				return false;
			}
			if(m_animator.runtimeAnimatorController == null)
			{
				return false;
			}
			if(!m_animator.isInitialized)
			{
				m_animator.Rebind();
				m_animator.Play(0);
			}
			return true;
		}
		
	}
}
