/*
 * Drives one fish each frame by adding a steering force: it wanders, seeks the hook body, or flees
 * once hooked. The state comes from its distance to the hook and from per-hook-type bite odds. It
 * shares hooked flags with the HookControl singleton, which must exist before Start runs because
 * Start caches it. Bite joins the fish to the hook head with a hinge joint. While the fish flees,
 * it alternates fight and rest phases and tracks a smoothed line tension that can break the line.
 * ViewSliderForce fills the slider references that Release, ProcessScaleSliderForce and
 * LineTension read, so it has to run before them.
 */
using UnityEngine;
using hook1;

public class Fish : MonoBehaviour
{
	public string nameFish = "fish a";
	public float power = 2;
	/// <summary>
	/// Extra bite range that HasTarget adds to distance; CheckSeek sets it per hook type, and it
	/// stays 0 until CheckSeek first assigns it.
	/// </summary>
	float distanceHook;
	[HideInInspector]
	public float speedMove;
	[HideInInspector]
	public float speedSeek;
	[HideInInspector]
	public float speedFlee;
	public float defend;
	#region PublicVar
	public int id;

	public bool isHooked{ get; set; }

	#endregion
	#region Properties
	Rigidbody2D rib;
	Transform mTransform;
	float curForce;
	float scale;
	#endregion
	Vector2 _wanderTarget;
	Vector2 velocity;
	HingeJoint2D joint;
	HookControl hookControl;
	bool isDie;

	//Cờ hiệu hướng bơi
	float lastSign;

	public FishState fishState{ get; set; }
	//góc khi chuẩn bị thoát
	float fleeAngle;
	GameObject target;
	public bool isFlee;
	public bool isRotate;
	public GameObject water;
	public FishType typeFish;
	GameObject sliderForceObj;
	GameObject sliderForce;
	bool isFighting;
	float timerFlee;
	public float distance{ get; set; }

	public int coin{ get; set; }
	/// <summary>
	/// Tension threshold: each frame smoothTension stays above it counts toward breaking the line.
	/// </summary>
	float maxTension = 1;
	float curTension;
	float surgeCount;
	float smoothTension;

	void Start ()
	{
		rib = GetComponent<Rigidbody2D> ();
		mTransform = transform;
		scale = mTransform.localScale.x;
		hookControl = HookControl.Ins;
		// lastSign starts at 0, so this first call always applies the scale.
		SetFacing (-1);
		target = hookControl.bodyHook;
		// The fish collides with neither the hook body nor the hook head; both must carry a
		// CircleCollider2D.
		Physics2D.IgnoreCollision (GetComponent<CircleCollider2D> (), hookControl.bodyHook.GetComponent<CircleCollider2D> (), true);
		Physics2D.IgnoreCollision (GetComponent<CircleCollider2D> (), hookControl.headHook.GetComponent<CircleCollider2D> (), true);

	}

	void Update ()
	{
		// While the game is paused with timeScale 0, the fish neither moves nor turns.
		if (Time.timeScale != 0) {
			Move ();
			UpdateRotation ();
		}

	}

	void Move ()
	{
		//xét hướng của cá
		SetFacing (Mathf.Sign ((mTransform.rotation * Vector3.right).x));
		//nếu cá đã dc hook or trên rod và ở trong hồ =>khóa cứng rotate
		if (isHooked && IsInWater () && !hookControl.isPull) {
			rib.freezeRotation = true;
		} else {
			rib.freezeRotation = false;
		}
		//xét gravity 
		if (IsInWater ()) {
			//hướng cá die or dc cắn câu
			rib.gravityScale = isDie ? -0.1f : isHooked ? 0.1f : 0;
		} else {
			// Above the waterline the fish falls at full gravity; in water a dead fish gets -0.1
			// so it rises, a hooked one 0.1 and a free one 0.
			rib.gravityScale = 1;
		}
		//set State
		ChooseState ();
		//is animator in water,can't excute that
		if (IsInWater ()) {
			// Fleeing only runs in water, so tension and the fight cycle stop while the fish is
			// lifted out.
			if (fishState == FishState.flee) {
				ProcessScaleSliderForce ();
				LineTension ();
				timerFlee += Time.deltaTime;
				// The fish fights for 3 seconds, then rests until the timer reaches 5, when the
				// cycle starts again; once the line has broken it fights no more.
				if (timerFlee < 3 && isHooked) {
					isFighting = true;
					SoundManager.Instance.PlayClipLoop (TypeClip.fishingFight);
					hookControl.splash.SetActive (true);
				} else {
					isFighting = false;
					SoundManager.Instance.PauseClipLoop (TypeClip.fishingFight);
					hookControl.splash.SetActive (false);
					if (timerFlee >= 5) {
						timerFlee = 0;
					}
					// Returning skips the AddForce below, so during the rest phase (timer from 3
					// to 5) the fish gets no steering force.
					return;
				}
			
			}
			//add Force
			rib.AddForce (GetVelocity () * speedMove);
		} else {
			// Out of water the fight loop sound is paused every frame.
			SoundManager.Instance.PauseClipLoop (TypeClip.fishingFight);
		}
	}

	Vector2 GetVelocity ()
	{
		if (Time.deltaTime != 0) {
			velocity = Vector2.zero;
			// velocity was just zeroed, so currentSpeed is always 0 and each case gives a unit
			// direction times the full GetMaxSpeed().
			float currentSpeed = velocity.magnitude;
			//force tối đa khi ở trạng thái
			switch (fishState) {
			case FishState.none:
				velocity += Wander ().normalized * (GetMaxSpeed () - currentSpeed);					
				break;
			case FishState.flee:
				velocity += Flee (GetPosTarget ()).normalized * (GetMaxSpeed () - currentSpeed);
				break;
			case FishState.seek:
				velocity += Seek (GetPosTarget ()).normalized * (GetMaxSpeed () - currentSpeed);
				break;
			}
			// Turns the desired velocity change into a force: with mass 1, deltaTime 0.02 and
			// speed 3, the magnitude becomes 150.
			velocity *= rib.mass / Time.deltaTime;
			//nếu lớn hơn force max mới cho phép di chuyển
			if (velocity.magnitude >= GetMaxForce ()) {
				velocity.Normalize ();
				velocity *= GetMaxForce ();
			}
			return velocity;
		}
		return Vector2.zero;
	}

	float GetMaxForce ()
	{
		// Base 1.5 × power, then (base + speed) × speed: with power 2 and speedFlee 1 a hooked
		// fish gets (3 + 1) × 1 = 4, and with speedSeek 2 a seeking fish gets (3 + 2) × 2 = 10.
		curForce = 1.5f * power;
		if (isHooked) {
			curForce += speedFlee;
			curForce *= speedFlee;
		} else if (fishState == FishState.seek) {
			curForce += speedSeek;
			curForce *= speedSeek;
		}
		return curForce;
	}
		
	Vector2 Wander ()
	{
		// Random jitter of up to ±0.25 in x and ±0.125 in y, normalized back onto the unit circle,
		// so the heading drifts smoothly.
		_wanderTarget += new Vector2 (Random.Range (-1.0f, 1.0f) * 0.25f, Random.Range (-1.0f, 1.0f) * 0.25f * 0.5f);
		_wanderTarget.Normalize ();
		_wanderTarget *= 1;
		var circleCenter = velocity.normalized;
		var dispacement = _wanderTarget + new Vector2 (circleCenter.x * 2, 0);
		return dispacement * Time.deltaTime;
	}

	Vector2 Seek (Vector2 target)
	{
		// Steering is the desired velocity toward the target minus the current rigidbody velocity.
		Vector2 targetVelocity = (target - Position ()).normalized * GetMaxSpeed ();
		return targetVelocity - rib.velocity;
	}

	Vector2 Flee (Vector2 target)
	{
		// The integer Random.Range gives steps of -10 to 9 degrees, and the angle is clamped to
		// ±180, so the escape direction wobbles around straight away from the hook.
		fleeAngle += Random.Range (-10, 10);
		if (Mathf.Abs (fleeAngle) > 180) {
			fleeAngle = 180 * Mathf.Sign (fleeAngle);
		}
		Vector2 fleePos = Quaternion.Euler (0, 0, fleeAngle) * (Position () - target).normalized;
		Vector2 targetVelocity = fleePos * GetMaxSpeed ();
		return targetVelocity - rib.velocity;
	}
	//xác định trạng thái
	void ChooseState ()
	{
		// HasTarget is checked first and reads the distanceHook left by the previous CheckSeek
		// call.
		if (HasTarget () && !isHooked && !hookControl.isHooked && CheckSeek () && hookControl.isCanBite) {
			fishState = FishState.seek;
		} else if (HasTarget () && isHooked && hookControl.isHooked) {
			fishState = FishState.flee;
		} else {
			fishState = FishState.none;
		}

	}

	public bool CheckSeek ()
	{
		// Random values are drawn on every call, and ChooseState calls this each frame while in
		// range, so a fish with 50% odds passes within a few frames.
		switch (LoadData.Ins.typeHook) {
		case TypeHook.type1:
			// This case leaves distanceHook at its previous value.
			return (typeFish == FishType.type1);
		case TypeHook.type2:
			float rand = Random.value;
			if (typeFish == FishType.type1) {
				distanceHook = Config.Ins.distanceHook1;
				return true;
			} else if (typeFish == FishType.type2) {
				distanceHook = Config.Ins.distanceHook1;
				if (rand > 0.5f) {
					return true;
				} else {
					return false;
				}
			}
			return false;
		case TypeHook.type3:
			float rand2 = Random.value;
			if (typeFish == FishType.type1) {
				distanceHook = Config.Ins.distanceHook2;
				return true;
			} else if (typeFish == FishType.type2) {
				distanceHook = Config.Ins.distanceHook2;
				if (rand2 > 0.3f) {
					return true;
				} else {
					return false;
				}
			} else if (typeFish == FishType.type3) {
				distanceHook = Config.Ins.distanceHook2;
				if (rand2 > 0.5f) {
					return true;
				} else {
					return false;
				}
			} else if (typeFish == FishType.type4) {
				distanceHook = Config.Ins.distanceHook2;
				if (rand2 > 0.7f) {
					return true;
				} else {
					return false;
				}
			}
			return false;
		case TypeHook.type4:
			float rand3 = Random.value;
			if (typeFish == FishType.type1) {
				distanceHook = Config.Ins.distanceHook3;
				return true;
			} else if (typeFish == FishType.type2) {
				distanceHook = Config.Ins.distanceHook3;
				if (rand3 > 0.2f) {
					return true;
				} else {
					return false;
				}
			} else if (typeFish == FishType.type3) {
				distanceHook = Config.Ins.distanceHook3;
				if (rand3 > 0.2f) {
					return true;
				} else {
					return false;
				}
			} else if (typeFish == FishType.type4) {
				distanceHook = Config.Ins.distanceHook3;
				if (rand3 > 0.3f) {
					return true;
				} else {
					return false;
				}
			} else if (typeFish == FishType.type5) {
				distanceHook = Config.Ins.distanceHook3;
				if (rand3 > 0.4f) {
					return true;
				} else {
					return false;
				}
			} else if (typeFish == FishType.type6) {
				distanceHook = Config.Ins.distanceHook3;
				if (rand3 > 0.5f) {
					return true;
				} else {
					return false;
				}
			}
			return false;
		}
		// Reached only for hook types that have no case above.
		distanceHook = 0;
		return false;
	}
	//rotaion
	void UpdateRotation ()
	{
		Vector2 _vel = rib.velocity;
		if (isRotate) {

		}
		// When the fish moves more vertically than horizontally, x is raised to |y| with its sign
		// kept, so (0.1, 2) becomes (2, 2) and the tilt stays at most 45°; Mathf.Sign(0) is 1.
		if (Mathf.Abs (_vel.x) < Mathf.Abs (_vel.y)) {
			_vel.x = Mathf.Sign (_vel.x) * Mathf.Abs (_vel.y);
		}
		// Moves 4 × deltaTime of the way toward the velocity-based rotation each frame.
		mTransform.rotation = Quaternion.Slerp (mTransform.rotation, Quaternion.LookRotation (Vector3.forward, new Vector3 (_vel.y, -_vel.x)), 4 * Time.deltaTime);
	}

	public void Bite ()
	{
		// Hides the hook body and turns off its collider. Both hooked flags are set, so
		// ChooseState picks flee on the next frame.
		hookControl.bodyHook.GetComponent<SpriteRenderer> ().enabled = false;
		hookControl.bodyHook.GetComponent<Collider2D> ().enabled = false;
		hookControl.isHooked = true;
		isHooked = true;
		rib.gravityScale = 1f;
		hookControl.isFlee = true;
		// Child 0 of the hook head and child 0 of the fish are the joint anchors; the limits of 0
		// to 359 let the fish spin almost fully.
		joint = gameObject.AddComponent<HingeJoint2D> ();
		joint.autoConfigureConnectedAnchor = false;
		joint.connectedBody = hookControl.ribHead;
		joint.connectedAnchor = hookControl.headHook.GetChild (0).localPosition;
		joint.anchor = mTransform.GetChild (0).localPosition;

		joint.useLimits = true;
		JointAngleLimits2D limit = joint.limits;
		limit.min = 0;
		limit.max = 359;
		joint.limits = limit;
		hookControl.fishHooked = gameObject;

	}

	void SetFacing (float sign)
	{
		// Rescales only when the sign changes; a dead fish is mirrored.
		if (sign != lastSign) {
			lastSign = sign;
			if (isDie) {
				sign = -sign;
			}
			mTransform.localScale = new Vector3 (scale, scale * sign, 1);
		}
	}

	bool IsInWater ()
	{
		// The waterline is world y -0.4.
		return mTransform.position.y < -0.4f;
	}

	float GetMaxSpeed ()
	{
		float _speedMax = Config.Ins.maxSpeedFish;
		if (isHooked) {
			// A configured max speed of 2 becomes 3 when hooked.
			_speedMax *= 1.5f;
		}
		return _speedMax;
	}
	//lấy vị trí v2 hiện tại
	Vector2 Position ()
	{
		return new Vector2 (mTransform.position.x, mTransform.position.y);
	}
	//xem có target khong
	bool HasTarget ()
	{
		if (hookControl == null) {
			return false;
		}
		if (Vector2.Distance (mTransform.position, hookControl.bodyHook.transform.position) <= distance + distanceHook) {
			return true;
		} else {
			return false;
		}
	}


	public void Release ()
	{
		// Only an attached fish clears the hooked flags; the slider is hidden in either case.
		if (joint != null) {
			#region new
			isHooked = false;
			hookControl.isHooked = false;

			Destroy (joint);
			joint = null;
			#endregion
		}
		sliderForceObj.SetActive (false);
	}

	Vector2 GetPosTarget ()
	{
		if (target != null) {
			return new Vector2 (target.transform.position.x, target.transform.position.y);
		}
		return Vector2.zero;

	}

	public void ViewSliderForce ()
	{
		// Cached lazily from HookControl: child 0 is the fill, and child 2 shows defend.
		if (sliderForceObj == null || sliderForce == null) {
			sliderForceObj = hookControl.sliderForce;
			sliderForce = sliderForceObj.transform.GetChild (0).gameObject;
		}
		sliderForceObj.transform.GetChild (2).GetComponent<TMPro.TextMeshPro> ().text = defend.ToString ();
		sliderForceObj.SetActive (true);
	}

	public void ProcessScaleSliderForce ()
	{
		// Example with defend 50 and totalAtt 100 (ratio 0.5): fighting while pulling gives 1.0,
		// fighting alone 0.5, resting 0.25, and pulling while resting 0.2.
		float distance_amount = defend / LoadData.Ins.totalAtt;
		float normal_amount = 0.2f;
		bool isPulling = hookControl.isPull;
		// True when the hook distance is within 0.3 of the full line length.
		bool isPullFull = hookControl.DistanceHook () >= LoadData.Ins.totalLine - 0.3f;
		if (IsInWater ()) {
			if (isFighting) {
				if (isPulling || isPullFull) {
					curTension = 2 * distance_amount;
				} else {
					curTension = 1 * distance_amount;
				}
			} else {
				if (isPulling) {
					curTension = normal_amount;
				} else {
					curTension = 0.5f * distance_amount;
				}
			}
		} else {
			curTension = normal_amount;
		}
		// Moves 10% toward the target each frame, so short spikes are damped.
		smoothTension = Mathf.Lerp (smoothTension, curTension, 0.1f);
		// The count rises only while the smoothed value exceeds the limit. The line breaks after
		// more than 18 such frames, and only while pulling, fighting or fully let out. Below the
		// limit the count falls by one per frame.
		if (smoothTension > maxTension || curTension > maxTension) {
			if (smoothTension > maxTension) {
				surgeCount++;
			}
			if (surgeCount > 18) {
				if (isPulling || isFighting || isPullFull) {
					Release ();
					hookControl.BreakLine ();
					smoothTension = 0;
					surgeCount = 0;
				}
			}
		} else {
			if (surgeCount > 0) {
				surgeCount--;
			}
		}
	}

	public void LineTension ()
	{
		// InverseLerp clamps, so any tension above maxTension shows as a full bar.
		float _tension = Mathf.InverseLerp (0, maxTension, smoothTension);
		sliderForce.GetComponent<_2dxFX_Clipping> ()._ClipRight = _tension;
	}

	void OnDisable ()
	{
		// Clears the fight and tension state so the fish starts fresh if it is enabled again; the
		// joint and the hook's flags are not touched.
		isHooked = false;
		isFlee = false;
		isFighting = false;
		smoothTension = 0;
		surgeCount = 0;

	}
}
