using UnityEngine;
using DG.Tweening;

namespace Assets.com.DalteNo.boxHit.vfx
{
	/**
 	* central place for the tween based visual effects of the games
 	*/
	public class VFXManager : MonoBehaviour {

		public float duration;
		public Vector3 strength;
		public int vibrato;
		public float randomness;
		public bool snapping;
		public bool fadeOut = true;
		public Transform testObject;//specific to shakeRotation function
		public static VFXManager instance;

        public Vector3 scaleTargetVector;
        [Header("Scale Params")]
        public float targetScale = 1.5f;
        public float durationScale = 1.0f;
        public int scaleVibrato;
        public float scaleElasticity;

        [Header("Rotate Params")]
		public Vector3 rotationVector;
		public Vector3 rotationQuaternion;
		public Ease rotationEase;

		[Header("Pub for debug")]
		public Vector3 localRotation;
		public Vector3 newLocalRotation;

		void Awake() 
		{
			instance = this;
		}

		#region MoveItRight

		/// <summary>
		/// Vibrate on dash
		/// </summary>
		/// <param name="snakeHead"></param>
		/// <returns></returns>
		public Tweener RotateLocalInfinite_SnakeIO(Transform snakeHead)
		{
			// Rewind returns the head to its pre-tween rotation before the new endless yoyo
			// begins.
			snakeHead.DORewind();//rewinds a possibly active tween
			Tweener tw = snakeHead.DOLocalRotate(new Vector3(-30,0,0), 0.2f)
				.SetLoops(-1, LoopType.Yoyo);
			tw.SetEase(Ease.Linear);
			return tw;
		}
		
		
		/// <summary>
		/// Jump on eating fruit
		/// </summary>
		/// <param name="snakeHead"></param>
		/// <returns></returns>
		public Tweener Rotate_SnakeIO(Transform snakeHead, float xAxisDegrees)
		{
			snakeHead.DORewind();//rewinds a possibly active tween
			Tweener tw = snakeHead.DOLocalRotate(new Vector3(xAxisDegrees,0,0), 0.15f);
			tw.SetEase(Ease.Linear);
			
			return tw;
		}
		#endregion

		#region Blocks48
		
		public void ShakeRotation_Blocks48(Transform target)
		{
			target.DORewind();
			float duration = 60;
			// The fourth argument is randomness; the local name duration holds 60 degrees of
			// randomness.
			target.DOShakeRotation(0.5f, new Vector3(0,0,70), 90, duration);
		}
		#endregion

        #region crashyCar

		public void RotateCar_CrashyCar(Transform _playerArt)
		{
			RotateInfinitely(_playerArt, 0.25f);
		}

		/// <summary>
		/// Uses a local rotation
		/// </summary>
		/// <param name="_playerArt"></param>
		/// <param name="duration"></param>
		/// <returns></returns>
		public Tweener RotateInfinitely(Transform _playerArt, float duration)
		{
			// Incremental loops add 180 degrees each loop, a full turn every two durations, and
			// never end.
			Tweener tw = _playerArt.DORotate(new Vector3(0f, 0f, -180f), duration)
				.SetLoops(-1, LoopType.Incremental);
			tw.SetEase(Ease.Linear);

			return tw;
		}
		
		#endregion

		#region KeepItUpSnakeIO

		public void PunchScaleKeepVolume_Lock_SnakerIO(Transform _playerArt){
			_playerArt.DORewind();//rewinds a possibly active tween

			float horizontalIncrease = 0.15f;
			float duration = 0.1f;

			var targetScale = _playerArt.transform.localScale;
			targetScale.x = targetScale.x + horizontalIncrease;
			// X grows while Y shrinks by the same amount, so the shape looks squashed rather than
			// larger.
			targetScale.y = targetScale.y - horizontalIncrease;


			_playerArt.DOScale(targetScale, duration).SetLoops(2, LoopType.Yoyo);
		}

		public void PunchScaleKeepVolumeBallKeepItUp(Transform _playerArt, float reflectionRatio){
	
			// reflectionRatio is not used here; the punch size is always fixed.
			PunchScaleKeepVolume(_playerArt, 0.25f, 0.15f);
		}
		
		public void PunchScaleKeepVolumePlayerKeepItUp(Transform _playerArt, float reflectionRatio){
			
			// Example: a ratio of 0.5 gives 0.25 wider and shorter.
			PunchScaleKeepVolume(_playerArt, 0.3f * reflectionRatio + 0.1f, 0.1f);
		}

        [EditorButton]
		public void PunchScaleKeepVolume(Transform _playerArt, float horizontalIncrease, float _duration){
			_playerArt.DORewind();//rewinds a possibly active tween
			// Read after the rewind, so a call during a running punch starts from the rest scale.
			var targetScale = _playerArt.transform.localScale;
			targetScale.x = targetScale.x + horizontalIncrease;
			targetScale.y = targetScale.y - horizontalIncrease;

			// Two yoyo loops go out and back, ending at the starting scale.
			_playerArt.DOScale(targetScale, _duration).SetLoops(2, LoopType.Yoyo);
		}
		#endregion
		
		#region MoveItRight

		[EditorButton]
		public void ShakeCameraMoveItRightLoss()
		{
			Camera.main.DORewind();//rewinds a possibly active tween
			Camera.main.DOShakePosition(0.3f, new Vector3(0.6f, 0.8f, 0), 40, 5, true);
		}

		/// <summary>
		/// each time a block is destroyed
		/// </summary>
		[EditorButton]
		public void ShakeCameraMoveItRightPerfectShot()
		{
			Camera.main.DORewind();//rewinds a possibly active tween
			Camera.main.DOShakePosition(0.25f, new Vector3(0.25f, 0.5f, 0), 33, 3, true);
		}

		public void FlashScreenMoveItRight(SpriteRenderer _flashSpriteRenderer)
		{
			_flashSpriteRenderer.DORewind();
			// Set to 0.4 alpha white each time so a repeated flash restarts at full strength.
			_flashSpriteRenderer.color = new Color(1, 1, 1, 0.4f);
			_flashSpriteRenderer.DOFade(0, 0.6f);
		}


		/// <summary>
		/// punch scale score label
		/// </summary>
		public void PunchScoreMoveItRight(Transform _target)
		{
			_target.DORewind();
			// Vibrato 1 and elasticity 0 give a single push with no overshoot back.
			_target.DOPunchScale(new Vector3(0.4f,0.4f,1), 0.25f, 1, 0);
		}

		/// <summary>
		/// Shakes the paddle rotation, stronger for a larger ratio
		/// </summary>
		/// <param name="_paddleArt"></param>
		public void ShakePaddleRotation(Transform _paddleArt, float additionalRotationRation = 1)
		{
			_paddleArt.DORewind();
			// Randomness grows with the square: ratio 1 gives 80, ratio 0.5 gives 27.5.
			float duration = 10 + 70 * additionalRotationRation * additionalRotationRation;
			_paddleArt.DOShakeRotation(0.5f, new Vector3(0, 0, 90), 111, duration);
		}
		#endregion

		#region RogueInc
		public void ShakeScalePlayer(Transform _playerArt)
		{
			_playerArt.DORewind();
			_playerArt.DOShakeScale(0.2f, new Vector3(0.5f, 0.5f), 0, 0.5f);
		}

		public void ShakePositionPlayer(Transform _playerArt)
		{
			_playerArt.DORewind();
			// Shakes scale, not position, despite the method name.
			_playerArt.DOShakeScale(0.1f, new Vector3(0.2f, 0.2f), 0, 0.1f);
		}

		public void ShakeBox(Transform _box)
		{
			_box.DORewind();
			_box.DOShakeScale(0.2f, new Vector3(2f, 0.5f), 2, 0.3f);
		}

		/// <summary>
		/// As player moves towards the child house (away from the child actor)
		/// </summary>
		/// <param name="_box"></param>
		public void ShakeChildHouse(Transform _box)
		{
			_box.DORewind();
			_box.DOShakeScale(0.5f, new Vector3(1.2f, 0.2f), 6, 0.5f);
		}

		[EditorButton]
		public void ShakeCameraPositionPlayerHit()//good
		{
			Camera.main.DORewind();
			Camera.main.DOShakePosition(0.2f, new Vector3(1, 1, 0), 0, 0.2f);
		}

		[EditorButton]
		public void ShakeCameraRotationPlayerHit()
		{
			Camera.main.DORewind();
			Camera.main.DOShakeRotation(0.2f, new Vector3(3, 3, 0), 0, 0.2f);
		}
		#endregion

		#region tests


		[EditorButton]
		void TestShakeScaleAndPosPlayer()
		{
			ShakeScalePlayer(testObject);
			ShakePositionPlayer(testObject);
		}

		[EditorButton]
		void TestShakeBox()
		{
			ShakeBox(testObject);
		}

		[EditorButton]
		void TestShakeChildHouse()
		{
			ShakeChildHouse(testObject);
		}

		
		[EditorButton]
		void TestShakePaddleRotation()
		{
			testObject.GetComponent<Transform>().DORewind();
			testObject.GetComponent<Transform>().DOShakeRotation(duration, strength, vibrato, randomness, fadeOut);
		}

		[EditorButton]
		void TestScaleUpDown()
		{
            PunchScoreMoveItRight(testObject);
		}
		
		[EditorButton]
		void TestGeneric()
		{

		}
		#endregion
	}
}
