/*
 * Runs a shooting-gallery gun: something outside this class must call BulletFireUpdate each frame,
 * since it is not a Unity message. That method reads a fire input, spends one bullet (TotalBullets
 * first, then PurchasedBullets), turns the six-slot HUD cylinder and casts a ray from the camera
 * through the crosshair. collisionDetection then picks a branch by the hit object's name or tag,
 * spawns particles, knocks targets loose with physics, adds score, leaves a bullet mark and calls
 * LevelManager.setLevelInfo. When six icons have been used and ammo remains, firing stops until
 * the on-screen Reload object is tapped or clicked. gunUpgrade must run before any HUD method,
 * because it calls setBulletTexts, which finds gunCircle, bulletText and bulletArray.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BulletFire : MonoBehaviour
{

	public GameObject bulletObj;
	public GameObject cameraObj;

	public GameObject Crosshair;
	public Texture2D AimAccuracy;

	public Animation GunAnimation;

	public GameObject ReloadButton;
	
	/// <summary>
	/// Index 0 is spawned for Christmasball hits, 1 for Star hits and 2 for every SnowMan-tagged
	/// hit, so at least three entries are needed.
	/// </summary>
	public GameObject[] SnowManParticles;
	
	/// <summary>
	/// Start replaces this list, so entries assigned in the inspector are dropped. Oldest marks
	/// come first, and createBulletMark keeps the list short.
	/// </summary>
	public List<Transform> BulletMarks;
	public GameObject bulletMarkPref;

	public GameObject RightTouchPad;
	/// <summary>
	/// Start takes this from RightTouchPad. Its isFingerDown is the trigger on Android and iPhone.
	/// </summary>
	Joystick rightTouchPad;
	
	public GameObject FirePoints;
	public GameObject FirePrefab;
	
	/// <summary>
	/// Fire latch for touch input. True means the finger has been lifted since the last shot, so
	/// holding the pad down fires only once. Start sets it true so the first touch can fire.
	/// </summary>
	bool isTouchDown = false;
	
	/// <summary>
	/// Points per ring. Start sets them to 75, 50, 25 and 5, where level 1 is the centre.
	/// </summary>
	int HitLevel_1 = 0;
	int HitLevel_2 = 0;
	int HitLevel_3 = 0;
	int HitLevel_4 = 0;
	
	public GameObject GHitParticle;
	public GameObject WPoleHitParticle;
	public GameObject SBoxHitParticle;
	public GameObject BoxHitParticle;
	
	public GameObject BarrelParticle;
	
	/// <summary>
	/// gunUpgrade reads indices 0 to 5. Even indices are used without upgrade 0 and odd ones with
	/// it.
	/// </summary>
	public Material[] GunMaterialArr;
	public GameObject gunObj;
	
	public GameObject HUDBulletObj;
	/// <summary>
	/// The six HUD bullet icons, rebuilt by setBulletTexts from children Bullet_1 to Bullet_6.
	/// </summary>
	public GameObject[] bulletArray;
	/// <summary>
	/// How many cylinder icons have been hidden since the last reload. At 6 the cylinder counts as
	/// empty, and BulletFireUpdate shows the reload prompt instead of firing.
	/// </summary>
	int bulletIndex;
	
	/// <summary>
	/// No shot is taken before this time. A shot sets it to now plus FireDelay, and a reload sets
	/// it to now plus two seconds.
	/// </summary>
	public static float FireTimer = 0;
	GameObject gunCircle;
	
	/// <summary>
	/// Set by gunUpgrade to 1 second, or 0.5 seconds when upgrade 3 is owned.
	/// </summary>
	public static float FireDelay;
	
	/// <summary>
	/// Plays the idle trigger animation, sets ring points, creates the mark list and finds the
	/// Joystick. RightTouchPad must carry a Joystick component, or the touch branch fails later.
	/// </summary>
	void Start ()
	{
		GunAnimation["Trigger"].speed = 3;
		GunAnimation.CrossFade("Trigger");
		
		SoundManager.PlaySound (11, 1);
		
		HitLevel_1 = 75;
		HitLevel_2 = 50;
		HitLevel_3 = 25;
		HitLevel_4 = 5;

		BulletMarks = new List<Transform>();

		isTouchDown = true;
		
		rightTouchPad = RightTouchPad.GetComponent<Joystick>();	
	}

	exSpriteFont bulletText;
	public exSpriteFont purchasedText;

	/// <summary>
	/// Called after a shot that spent a TotalBullets bullet. bulletIndex must be below 6 here, or
	/// the icon lookup goes past the array. The guard holds because BulletFireUpdate only
	/// decrements a positive count.
	/// </summary>
	void setBulletsOnHUD()
	{
		if(MainClass.TotalBullets >= 0)
		{
			// A sixth of a turn per shot, so six shots make one full cylinder turn. For example,
			// eulerAngles.z of 300 animates to 240 over 0.2 seconds.
			float lastRotation = gunCircle.transform.eulerAngles.z -60f;
			iTween.RotateTo(gunCircle, iTween.Hash("z", lastRotation, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear));
			
			bulletText.text = MainClass.TotalBullets.ToString();
			
			bulletArray[bulletIndex].SetActive(false);
			bulletIndex++;
		}
	}
	/// <summary>
	/// True while the reload prompt is up. It stops BulletFireUpdate from spawning a new pop-up and
	/// pulse tween every frame.
	/// </summary>
	public static bool isReloadButton =  false;
	public GameObject camObj;
	/// <summary>
	/// Called from multiTouchForReload. Ammo counts are not changed here, only the icons and
	/// timers. It refills from TotalBullets if any are left, otherwise from PurchasedBullets. With
	/// none in either pool it only hides the button and clears the prompt.
	/// </summary>
	public void reloadGun()
	{
		int bullets = 0;
		// Restores white, because BulletFireUpdate pulses this renderer's colour toward red while
		// the prompt shows.
		ReloadButton.transform.FindChild("Reload").GetComponent<Renderer>().material.color = new Color(1f,1f,1f,1f);
		ReloadButton.SetActive(false);
		
		if(MainClass.TotalBullets > 0)
		{
			bullets = MainClass.TotalBullets;
		}
		else
		{
			bullets = MainClass.PurchasedBullets;
		}
		
		if(bullets > 0)
		{
			GetComponent<MouseLook>().ReloadAnimation();
			
			// Shots are refused for two seconds after a reload.
			FireTimer = Time.time + 2f;
			
			bulletIndex = 0;
			
			// The pending 60-degree tween is stopped first, or it would keep turning the cylinder
			// after the reset to zero.
			iTween.Stop(gunCircle);
			gunCircle.transform.eulerAngles = new Vector3(0,0,0);
			
			// Shows at most six icons. With 4 bullets left only icons 0 to 3 light up. When
			// TotalBullets then reaches 0, BulletFireUpdate forces bulletIndex to 6 if purchased
			// bullets remain, so the next reload switches pools.
			int bulletCount = 6;
			if(bullets < 6)
			{
				bulletCount = bullets;
			}
			
			for(int i=0 ; i< bulletCount; i++)
			{
				bulletArray[i].SetActive(true);
			}
		}
		
		isReloadButton = false;
		// Removes the "Reload Gun!" pop-up from reloadPopUp if the player reloads before its
		// two-second timer ends.
		Destroy(reloadText);
		
	}
	
	/// <summary>
	/// Refills the cylinder from PurchasedBullets only: up to six icons, with the rotation reset to
	/// zero. Unlike reloadGun, it does not stop a running tween or set FireTimer.
	/// </summary>
	public void resetBullets()
	{
		bulletIndex = 0;
		gunCircle.transform.eulerAngles = new Vector3(0,0,0);
		
		purchasedText.text = MainClass.PurchasedBullets.ToString();
		
		int bulletCount = 6;
		if(MainClass.PurchasedBullets < 6)
		{
			bulletCount = MainClass.PurchasedBullets;
		}
		
		for(int i=0 ; i< bulletCount; i++)
		{
			bulletArray[i].SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Same as setBulletsOnHUD for the purchased pool, without the count guard. The caller saves
	/// the new count to PlayerPrefs.
	/// </summary>
	void setPurchasedBulletsOnHUD()
	{
		float lastRotation = gunCircle.transform.eulerAngles.z -60f;
		iTween.RotateTo(gunCircle, iTween.Hash("z", lastRotation, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear));
		
		purchasedText.text = MainClass.PurchasedBullets.ToString();
		
		bulletArray[bulletIndex].SetActive(false);
		bulletIndex++;
	}
	
	/// <summary>
	/// Loads the saved purchased count and finds the HUD text, cylinder and icon objects by fixed
	/// child names. Every method that touches gunCircle, bulletText or bulletArray depends on this
	/// having run.
	/// </summary>
	void setBulletTexts()
	{
		isReloadButton = false;
		
		if(PlayerPrefs.HasKey("PurchasedBullets"))
		{
			MainClass.PurchasedBullets = PlayerPrefs.GetInt("PurchasedBullets");
		}
		
		bulletIndex = 0;
		// Six slots, matching the 60-degree turn per shot and the bulletIndex limit of 6.
		bulletArray = new GameObject[6];
		
		HUDBulletObj.transform.FindChild("BulletText").FindChild("TotalBullets").GetComponent<exSpriteFont>().text = "/" + MainClass.TotalBullets.ToString();
		bulletText = HUDBulletObj.transform.FindChild("BulletText").FindChild("CurrBullets").GetComponent<exSpriteFont>();
		
		bulletText.text = MainClass.TotalBullets.ToString();
		
		gunCircle = HUDBulletObj.transform.FindChild("GunCircle").gameObject;
		for(int i=0; i< bulletArray.Length ; i++)
		{
			bulletArray[i] = gunCircle.transform.FindChild("Bullets").FindChild("Bullet_" + (i+1).ToString()).gameObject;
		}
		
		purchasedText = HUDBulletObj.transform.FindChild("PurchasedBullet").GetComponent<exSpriteFont>();
		// The purchased counter stays blank until the player owns at least one purchased bullet.
		purchasedText.text = string.Empty;
		
		if(MainClass.PurchasedBullets > 0)
		{
			purchasedText.text = MainClass.PurchasedBullets.ToString();
		}
	}
	

	/// <summary>
	/// Applies upgrade flags from LevelManager.GunUpGrade[0..3]: scope, material and fire delay.
	/// Later flags override earlier material choices. For example, flags 1,0,1,1 start at material
	/// 1, move to 3 for flag 2, then end at 5 with a 0.5 s delay because of flag 3.
	/// </summary>
	public void gunUpgrade()
	{
		setBulletTexts();
		
		Material mat = GunMaterialArr[0];
		// Only upgrade 3 halves the delay. Without it, shots are at least one second apart.
		FireDelay = 1f;
		if(LevelManager.GunUpGrade[0] == 1)
		{
			mat = GunMaterialArr[1];
			if(LevelManager.GunUpGrade[1] == 1)
			{
				gunObj.transform.FindChild("scope").gameObject.SetActive(true);
				Crosshair.GetComponent<Renderer>().material.mainTexture = AimAccuracy;
			}
			
			if(LevelManager.GunUpGrade[2] == 1)
			{
				mat = GunMaterialArr[3];
			}
			if(LevelManager.GunUpGrade[3] == 1)
			{
				mat = GunMaterialArr[5];
				FireDelay = 0.5f;
			}
			
		}
		else
		{
			
			if(LevelManager.GunUpGrade[1] == 1)
			{
				gunObj.transform.FindChild("scope").gameObject.SetActive(true);
				Crosshair.GetComponent<Renderer>().material.mainTexture = AimAccuracy;
			}
			
			if(LevelManager.GunUpGrade[2] == 1)
			{
				mat = GunMaterialArr[2];
			}
			if(LevelManager.GunUpGrade[3] == 1)
			{
				mat = GunMaterialArr[4];
				FireDelay = 0.5f;
			}
		}
		
		gunObj.GetComponent<Renderer>().material = mat;
		// Only the gun's direct children get the material, and each one must have a Renderer.
		foreach(Transform t in gunObj.transform)
		{
			t.GetComponent<Renderer>().material = mat ;
		}
		
	}
	
	/// <summary>
	/// Per-frame gun logic. First it checks for an empty cylinder and reload input, then it fires
	/// once per click or new touch when FireTimer has passed.
	/// </summary>
	public void BulletFireUpdate()
	{
		if(bulletIndex >= 6)
		{
			// If both pools are empty, no reload is offered and control falls through to the
			// firing code below.
			if(MainClass.TotalBullets > 0 || MainClass.PurchasedBullets > 0)
			{
				if(!isReloadButton)
				{
					reloadPopUp();
					ReloadButton.SetActive(true);
					iTween.ColorTo(ReloadButton.transform.FindChild("Reload").gameObject, iTween.Hash("r", 1f,"g", (109f/255f),"b", (109f/255f),"time", 0.5f,"islocal", true,"looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
				}
				
				// Stays true each frame while the prompt is waiting, so the pop-up and pulse are
				// started only once.
				isReloadButton = true;
				
				// The return that follows means a click used on the Reload button never fires a
				// shot in the same frame.
				multiTouchForReload();
				
				return;
			}
			
			
		}

		//get the first Raycast hit by the bullet, checks if it hit the ground of if it hit a breakable object
		if(Time.time >= FireTimer)
		{
			
			// Mobile players use the right touch pad; every other platform uses the left mouse
			// button.
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// Re-arms the latch once the finger is off the pad.
				if(!rightTouchPad.isFingerDown && !isTouchDown)
				{
					isTouchDown = true;
				}
				
				// Fires only when the latch is armed and the finger is down. The latch is cleared
				// below, so holding the finger down does not keep firing.
				if(isTouchDown && rightTouchPad.isFingerDown)
				{
				
					// The muzzle effect is spawned at FirePoints and is not destroyed by this
					// class.
					GameObject fireEffect = Instantiate(FirePrefab);
		
					fireEffect.transform.position = FirePoints.transform.position;
					fireEffect.transform.rotation = FirePoints.transform.rotation;
					
					// Upgrade 2 plays the SlowFire clip instead of Fire.
					if(LevelManager.GunUpGrade[2] == 1)
					{
						GunAnimation.CrossFade("SlowFire");
					}
					else
					{
						GunAnimation.CrossFade("Fire");
					}
					// TriggerAnim is scheduled after the length of the Fire clip, even when
					// SlowFire is the clip playing.
					Invoke("TriggerAnim",GunAnimation["Fire"].length);
					
					isTouchDown = false;
					
					// Bullets come from TotalBullets first. When it reaches 0 with purchased
					// bullets left, bulletIndex is forced to 6, so the next frame asks for a
					// reload even if icons are still showing.
					if(MainClass.TotalBullets > 0)
					{
						MainClass.TotalBullets--;
						setBulletsOnHUD();
		
						if(MainClass.TotalBullets == 0 && MainClass.PurchasedBullets > 0)
						{
							bulletIndex = 6;
						}
					}
					else if(MainClass.PurchasedBullets > 0)
					{
						MainClass.PurchasedBullets--;
						setPurchasedBulletsOnHUD();
		
						// Each purchased shot is saved right away. TotalBullets is not saved here.
						PlayerPrefs.SetInt("PurchasedBullets", MainClass.PurchasedBullets);
					}
					
					bulletFire();
					FireTimer = Time.time + FireDelay;
					
					// Restarts the two-second glow timer by name, so a target is highlighted only
					// two seconds after the last shot. Any current highlight is paused and
					// dropped.
					StopCoroutine("GlowTargetObj");
					if(GlowTargObj != null)
					{	
						GlowTargObj.GetComponent<GlowTarget>().isPaused = true;
						GlowTargObj = null;
					}
					StartCoroutine("GlowTargetObj");
				}
				
				
			}
			else
			{
				// GetMouseButtonDown is true only on the press frame, so the mouse path needs no
				// latch.
				if(Input.GetMouseButtonDown(0))
				{
					GameObject fireEffect = Instantiate(FirePrefab);
		
					fireEffect.transform.position = FirePoints.transform.position;
					fireEffect.transform.rotation = FirePoints.transform.rotation;		
					
					if(LevelManager.GunUpGrade[2] == 1)
					{
						GunAnimation.CrossFade("SlowFire");
					}
					else
					{
						GunAnimation.CrossFade("Fire");
					}
					Invoke("TriggerAnim",GunAnimation["Fire"].length);	
					
					if(MainClass.TotalBullets > 0)
					{
						MainClass.TotalBullets--;
						setBulletsOnHUD();
		
						if(MainClass.TotalBullets == 0 && MainClass.PurchasedBullets > 0)
						{
							bulletIndex = 6;
						}
					}
					else if(MainClass.PurchasedBullets > 0)
					{
						MainClass.PurchasedBullets--;
						setPurchasedBulletsOnHUD();
		
						PlayerPrefs.SetInt("PurchasedBullets", MainClass.PurchasedBullets);
					}
					
					bulletFire();
					
					FireTimer = Time.time + FireDelay;
					
					StopCoroutine("GlowTargetObj");
					if(GlowTargObj != null)
					{	
						GlowTargObj.GetComponent<GlowTarget>().isPaused = true;
						GlowTargObj = null;
					}
					StartCoroutine("GlowTargetObj");
				}
			}
			
		
		}
		
		
			
	}
	
	/// <summary>
	/// Returns the gun to its Trigger animation at triple speed and plays sound 11, as Start does.
	/// </summary>
	void TriggerAnim()
	{
		GunAnimation["Trigger"].speed = 3;
		GunAnimation.CrossFade("Trigger");

		SoundManager.PlaySound (11, 1);
	}
	
	/// <summary>
	/// The object currently highlighted by the GlowTargetObj coroutine, or null.
	/// </summary>
	GameObject GlowTargObj;
	/// <summary>
	/// Waits two seconds, then asks LevelManager for an object and adds a GlowTarget to it. If the
	/// coroutine is stopped during the wait, nothing is added.
	/// </summary>
	IEnumerator GlowTargetObj()
	{
		yield return new WaitForSeconds(2f);
		GlowTargObj = GetComponent<LevelManager>().getGlowObj();
		if(GlowTargObj != null)
		{
			GlowTargObj.AddComponent<GlowTarget>();
		}
		
	}
	
	/// <summary>
	/// Plays sound 3 or 4, since the integer Random.Range excludes its upper bound. It then casts
	/// up to 200 units from the camera through the crosshair. A miss does nothing else.
	/// </summary>
	void bulletFire()
	{
		SoundManager.PlaySound (UnityEngine.Random.Range(3,5), 1f);
		
		Vector3 fwd = (Crosshair.transform.position - cameraObj.transform.position).normalized;
		
		RaycastHit hit;
		if(Physics.Raycast(cameraObj.transform.position, fwd,out hit , 200f))
		{
			GameObject hitObj = hit.collider.gameObject;
			
			collisionDetection(hitObj, hit.point);
			
		} 
		
	}
	
	/// <summary>
	/// The first matching branch wins. Name checks for props come before tag checks for targets.
	/// Any hit not named Ground gets a bullet mark, and every hit, matched or not, ends with
	/// setLevelInfo.
	/// </summary>
	void collisionDetection(GameObject hitObj, Vector3 hitPoint)
	{
		// Breakable-prop pattern: spawn particles, rename with a D suffix and tag Disable so later
		// hits stop matching, turn physics on, detach, broadcast Explode, then destroy at frame
		// end. Each prop gives 50 points.
		if(hitObj.name == "Bull_Skull")
		{
			GameObject brokenBox = Instantiate(SBoxHitParticle);
			brokenBox.transform.position = hitPoint;
			Destroy(brokenBox,1);
			
			hitObj.name = "Bull_SkullD";
			hitObj.tag = "Disable";
			
			hitObj.GetComponent<Rigidbody>().isKinematic = false;
			hitObj.GetComponent<Rigidbody>().useGravity = true;
			
			LevelManager.CurrLevelScores += 50;
			
			hitObj.transform.parent = null;
			
			
			hitObj.BroadcastMessage("Explode");
		
			Destroy(hitObj);
		}
		else if(hitObj.name == "Rum Bottle")
		{
			GameObject brokenBox = Instantiate(SBoxHitParticle);
			brokenBox.transform.position = hitPoint;
			Destroy(brokenBox,1);
			
			SoundManager.PlaySound (5, 1);
			
			hitObj.name = "RumBottleD";
			hitObj.tag = "Disable";
			
			hitObj.GetComponent<Rigidbody>().isKinematic = false;
			hitObj.GetComponent<Rigidbody>().useGravity = true;
			
			LevelManager.CurrLevelScores += 50;
			
			hitObj.transform.parent = null;
			
			
			hitObj.BroadcastMessage("Explode");
		
			Destroy(hitObj);
		}
		else if(hitObj.name == "Pumkin")
		{
			GameObject brokenBox = Instantiate(SBoxHitParticle);
			brokenBox.transform.position = hitPoint;
			Destroy(brokenBox,1);
			
			SoundManager.PlaySound (8, 1);
			
			hitObj.name = "PumkinD";
			hitObj.tag = "Disable";
			
			hitObj.GetComponent<Rigidbody>().isKinematic = false;
			hitObj.GetComponent<Rigidbody>().useGravity = true;
			
			LevelManager.CurrLevelScores += 50;
			
			hitObj.transform.parent = null;
			
			
			hitObj.BroadcastMessage("Explode");
		
			Destroy(hitObj);
		}
		else if(hitObj.name == "Star")
		{
			GameObject particle = Instantiate(SnowManParticles[1]);
			particle.transform.position = hitPoint;
			
			SoundManager.PlaySound (8, 1);
			
			LevelManager.CurrLevelScores += 50;
			hitObj.tag = "Disable";
			hitObj.transform.parent = null;
			
			
			hitObj.BroadcastMessage("Explode");
		
			Destroy(hitObj);
		}
		else if(hitObj.name == "Christmasball")
		{
			GameObject particle = Instantiate(SnowManParticles[0]);
			particle.transform.position = hitPoint;
			
			SoundManager.PlaySound (8, 1);
			
			LevelManager.CurrLevelScores += 50;
			hitObj.tag = "Disable";
			hitObj.transform.parent = null;
			
			
			hitObj.BroadcastMessage("Explode");
		
			Destroy(hitObj);
		}
		
		//----------------Cowboy Game----------------
		else if(hitObj.name == "CBHat")
		{
			GameObject brokenBox = Instantiate(SBoxHitParticle);
			brokenBox.transform.position = hitPoint;
			Destroy(brokenBox,1);
			
			SoundManager.PlaySound (12, 1);
			
			hitObj.name = "CBHatD";
			hitObj.tag = "Disable";
			
			hitObj.GetComponent<Rigidbody>().isKinematic = false;
			hitObj.GetComponent<Rigidbody>().useGravity = true;
			
			// Points from the hit toward the object's centre, so a hit left of centre pushes the
			// object right.
			Vector3 dir = (hitObj.transform.position - hitPoint);
			dir = dir.normalized;
			hitObj.GetComponent<Rigidbody>().AddForceAtPosition(dir * 800f, hitPoint);
			
			LevelManager.CurrLevelScores += 50;
		
			Destroy(hitObj, 3f);
		}
		else if(hitObj.name == "SmallWC")
		{
			SoundManager.PlaySound (9, 1);
			GameObject brokenBox = Instantiate(SBoxHitParticle);
			brokenBox.transform.position = hitPoint;
			Destroy(brokenBox,1);
			
			hitObj.name = "SmallWCD";
			hitObj.tag = "Disable";
			
			hitObj.GetComponent<Rigidbody>().isKinematic = false;
			hitObj.GetComponent<Rigidbody>().useGravity = true;
			
			Vector3 dir = (hitObj.transform.position - hitPoint);
			dir = dir.normalized;
			hitObj.GetComponent<Rigidbody>().AddForceAtPosition(dir * 800f, hitPoint);
			
			LevelManager.CurrLevelScores += 50;
			
			hitObj.transform.parent = null;
			
			hitObj.BroadcastMessage("Explode");
		
			Destroy(hitObj);
		}
		else if(hitObj.name == "Larten")
		{
			GameObject brokenBox = Instantiate(SBoxHitParticle);
			brokenBox.transform.position = hitPoint;
			Destroy(brokenBox,1);
			
			SoundManager.PlaySound (7, 1);
			
			hitObj.name = "LartenD";
			hitObj.tag = "Disable";
			
			GameObject glassObj = hitObj.transform.FindChild("Glass").gameObject;
			glassObj.transform.parent = null;
			
			glassObj.BroadcastMessage("Explode");
			Destroy(glassObj);
			
			hitObj.GetComponent<Rigidbody>().isKinematic = false;
			hitObj.GetComponent<Rigidbody>().useGravity = true;
			
			Vector3 dir = Vector3.forward;
			hitObj.GetComponent<Rigidbody>().AddForceAtPosition(dir * 500f, hitPoint);
			
			LevelManager.CurrLevelScores += 50;
			
			hitObj.transform.parent = null;
		
			Destroy(hitObj, 3f);
		}
		
		else if(hitObj.name == "Wooden Barrel")
		{
			SoundManager.PlaySound (10, 1);
			
			hitObj.name = "Wooden BarrelD";
			hitObj.tag = "Disable";
			
			hitObj.GetComponent<Rigidbody>().isKinematic = false;
			hitObj.GetComponent<Rigidbody>().useGravity = true;
			
			GameObject particle = Instantiate(BarrelParticle);
			particle.transform.position = hitPoint;
			Destroy(particle, 2f);
			
			float radius = 2f;
			float force = 300f;
			
			SoundManager.PlaySound(18, 1);

			
			Vector3 explosionPos = hitObj.transform.position;
			Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
 
			foreach (Collider hit in colliders)
			{
				// The Unity object bool check skips colliders already destroyed.
				if (hit && hit.GetComponent<Rigidbody>())
					hit.GetComponent<Rigidbody>().AddExplosionForce(force, explosionPos, radius);
			}
			
			GameObject cowBoy = GetComponent<MouseLook>().TargetObject;
			iTween.ShakePosition(cowBoy, iTween.Hash("x", 0.5f,"time",0.5f));
			iTween.ShakeRotation(cowBoy, iTween.Hash("y", 0.5f,"time",0.5f));
			iTween.ShakeRotation(cowBoy, iTween.Hash("z", 0.5f,"time",0.5f));
			
			LevelManager.CurrLevelScores += 50;
			
			hitObj.transform.parent = null;
			
			hitObj.BroadcastMessage("Explode");
		
			Destroy(hitObj);
		}
		
		//--------------Wooden Board----------
		else if(hitObj.tag == "WBoard")
		{
			GameObject particle = Instantiate(BoxHitParticle);
			particle.transform.position = hitPoint;
			Destroy(particle, 1f);
			
			if(hitObj.name == "1")
			{
				hitWoddenBoard(hitObj.transform.parent.parent.gameObject, hitPoint);
				LevelManager.CurrLevelScores += HitLevel_1;
				createPopUp();
				
			}
			else if(hitObj.name == "2")
			{
				hitWoddenBoard(hitObj.transform.parent.parent.gameObject, hitPoint);
				LevelManager.CurrLevelScores += HitLevel_2;
				
			}
			else if(hitObj.name == "3")
			{
				hitWoddenBoard(hitObj.transform.parent.parent.gameObject, hitPoint);
				LevelManager.CurrLevelScores += HitLevel_3;
				
			}
			else if(hitObj.name == "4")
			{
				hitWoddenBoard(hitObj.transform.parent.parent.gameObject, hitPoint);
				LevelManager.CurrLevelScores += HitLevel_4;
				
			}
			
		}
		else if(hitObj.tag == "WBox")
		{
			GameObject particle = Instantiate(BoxHitParticle);
			particle.transform.position = hitPoint;
			Destroy(particle, 1f);
		}
		else if(hitObj.tag == "WCircle")
		{
			GameObject particle = Instantiate(BoxHitParticle);
			particle.transform.position = hitPoint;
			Destroy(particle, 1f);
			
			if(hitObj.name == "RotateCircle")
			{
				float distance = Vector3.Distance(hitPoint, hitObj.transform.FindChild("center").position);
					
				float scaleVal = hitObj.transform.localScale.x;
				
				if(distance >= 0.26f)
				{
					hitWoddenCircle(hitObj, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_4;
				}
				else if(distance >= 0.16f)
				{
					hitWoddenCircle(hitObj, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_3;
				}
				else if(distance >= 0.08f)
				{
					hitWoddenCircle(hitObj, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_2;
				}
				else
				{
					hitWoddenCircle(hitObj, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_1;
					createPopUp();
				}
				
				
			}
			else if(hitObj.name == "1")
			{
				hitWoddenCircle(hitObj.transform.parent.gameObject, hitPoint);
				LevelManager.CurrLevelScores += HitLevel_1;
				createPopUp();
			}
			else if(hitObj.name == "2")
			{
				hitWoddenCircle(hitObj.transform.parent.gameObject, hitPoint);
				LevelManager.CurrLevelScores += HitLevel_2;
			}
			else if(hitObj.name == "3")
			{
				hitWoddenCircle(hitObj.transform.parent.gameObject, hitPoint);
				LevelManager.CurrLevelScores += HitLevel_3;
			}
			else if(hitObj.name == "WoddenCircle")
			{
				hitWoddenCircle(hitObj, hitPoint);
				LevelManager.CurrLevelScores += HitLevel_4;
			}
		}
		else if(hitObj.tag == "WMan")
		{
			GameObject particle = Instantiate(BoxHitParticle);
			particle.transform.position = hitPoint;
			Destroy(particle, 1f);
			
			if(hitObj.name == "Wooden_Man")
			{
				
			}
			else
			{
				float distance = Vector3.Distance(hitPoint, hitObj.transform.FindChild("center").position);
					
				float scaleVal = hitObj.transform.localScale.x;
				
				if(distance >= 0.26f * scaleVal)
				{
					// The part is tagged before hitWoodenMan runs, so that method's count includes
					// it.
					hitObj.tag = "Disable";
					hitWoodenMan(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_4;
				}
				else if(distance >= 0.16f * scaleVal)
				{
					hitObj.tag = "Disable";
					hitWoodenMan(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_3;
				}
				else if(distance >= 0.08f * scaleVal)
				{
					hitObj.tag = "Disable";
					hitWoodenMan(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_2;
				}
				else
				{
					hitObj.tag = "Disable";
					hitWoodenMan(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_1;
					createPopUp();
				}
				
			}
		
		}
		else if(hitObj.tag == "WHorse")
		{
			GameObject particle = Instantiate(BoxHitParticle);
			particle.transform.position = hitPoint;
			Destroy(particle, 1f);
			
			if(hitObj.name == "Wooden_Horse")
			{
				
			}
			else
			{
				float distance = Vector3.Distance(hitPoint, hitObj.transform.FindChild("center").position);
					
				float scaleVal = hitObj.transform.localScale.x;
				
				if(distance >= 0.26f * scaleVal)
				{
					hitObj.tag = "Disable";
					hitWoodenHorse(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_4;
				}
				else if(distance >= 0.16f * scaleVal)
				{
					hitObj.tag = "Disable";
					hitWoodenHorse(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_3;
				}
				else if(distance >= 0.08f * scaleVal)
				{
					hitObj.tag = "Disable";
					hitWoodenHorse(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_2;
				}
				else
				{
					hitObj.tag = "Disable";
					hitWoodenHorse(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_1;
					createPopUp();
				}
				
			}
		
		}
		else if(hitObj.tag == "SnowMan")
		{
			GameObject particle = Instantiate(SnowManParticles[2]);
			particle.transform.position = hitPoint;
		
			print (hitObj.tag + "<========SnowMan===========>" + hitObj.name); 
			if(hitObj.name == "Snowman")
			{
			}
			else if(hitObj.name == "BodyTarget" || hitObj.name == "HeadTarget")
			{
				GameObject snowMan = hitObj.transform.parent.gameObject;
				
				
				float distance = Vector3.Distance(hitPoint, hitObj.transform.FindChild("center").position);
					
				float scaleVal = hitObj.transform.localScale.x;
				
				if(distance >= 0.26f * scaleVal)
				{
					hitObj.tag = "Disable";
					hitSnowMan(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_4;
				}
				else if(distance >= 0.16f * scaleVal)
				{
					hitObj.tag = "Disable";
					hitSnowMan(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_3;
				}
				else if(distance >= 0.08f * scaleVal)
				{
					hitObj.tag = "Disable";
					hitSnowMan(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_2;
				}
				else
				{
					hitObj.tag = "Disable";
					hitSnowMan(hitObj.transform.parent.gameObject, hitPoint);
					LevelManager.CurrLevelScores += HitLevel_1;
					createPopUp();
				}
				
				// A disabled count of 1 means the body is the first part knocked out. A normal
				// snowman is then pushed 350 away from the hit, while Snowman_Move only shakes.
				// Both hands always drop and vanish after two seconds.
				if(hitObj.name == "BodyTarget")
				{
					int disableCount = 0;
					foreach (Transform t in snowMan.transform) {
						if (t.tag == "Disable") {
							disableCount ++;
						}
					}
					

					
					if (disableCount == 1) {

						  if(snowMan.name != "Snowman_Move")
						  {
						  	snowMan.GetComponent<Rigidbody>().isKinematic = false;
							snowMan.GetComponent<Rigidbody>().useGravity = true;
							
							Vector3 dir = (snowMan.transform.position - hitPoint);
							dir = dir.normalized;
							snowMan.GetComponent<Rigidbody>().AddForceAtPosition(dir * 350f, hitPoint);
						  }
						  else
						  {
						  	iTween.ShakeRotation(snowMan, iTween.Hash("x", 20f,"time",0.5f));
							iTween.ShakeRotation(snowMan, iTween.Hash("z", 10f,"time",0.5f));
						  }
					}

					GameObject rHand = snowMan.transform.FindChild("RHand").gameObject;
					rHand.GetComponent<Rigidbody>().isKinematic = false;
					rHand.GetComponent<Rigidbody>().useGravity = true;
					rHand.transform.parent = null;
					Destroy(rHand, 2f);
					
					GameObject lHand = snowMan.transform.FindChild("LHand").gameObject;
					lHand.GetComponent<Rigidbody>().isKinematic = false;
					lHand.GetComponent<Rigidbody>().useGravity = true;
					lHand.transform.parent = null;
					Destroy(lHand, 2f);
					
				}
				else
				{
					// A head hit destroys the ShowmanHead child and deactivates HeadTarget, so
					// that collider cannot be hit again.
					GameObject head = snowMan.transform.FindChild("ShowmanHead").gameObject;
					head.BroadcastMessage("Explode");
					Destroy(head);
					hitObj.SetActive(false);
				}
				
				
				
			}
		}
		else if(hitObj.name == "Ground")
		{
			GameObject particle = Instantiate(GHitParticle);
			particle.transform.position = hitPoint;
			Destroy(particle, 1f);
		}
		else if(hitObj.name == "Pole" || hitObj.name == "wood_line" || hitObj.name == "wood_line02" || hitObj.name == "wooden kart wheels" || hitObj.name == "wooden_cart")
		{
			GameObject particle = Instantiate(BoxHitParticle);
			particle.transform.position = hitPoint;
			Destroy(particle, 1f);
		}
		
		if(hitObj.name != "Ground")
		{
			createBulletMark(hitObj.transform, hitPoint);
		}
		
		GetComponent<LevelManager>().setLevelInfo();
		
		
	}
	
	/// <summary>
	/// Stops any iTween motion and lets the circle fall. Circles whose parent is RotateWoddenCircle
	/// are pushed forward 400 at the hit point; others get a plain backward push of 100. The circle
	/// must have a parent. Every child is tagged Disable, and all but "center" lose their collider,
	/// before removal after two seconds.
	/// </summary>
	void hitWoddenCircle(GameObject wCircle, Vector3 hitPoint)
	{
		SoundManager.PlaySound (6, 1);
		
		iTween.Stop(wCircle);
		
		wCircle.GetComponent<Rigidbody>().isKinematic = false;
		wCircle.GetComponent<Rigidbody>().useGravity = true;
		
		Vector3 dir = (wCircle.transform.position - hitPoint);
		dir = dir.normalized;
		
		
		if(wCircle.transform.parent.name == "RotateWoddenCircle")
		{	
			wCircle.GetComponent<Rigidbody>().AddForceAtPosition(Vector3.forward * 400f, hitPoint);
			
		}
		else
		{
			wCircle.GetComponent<Rigidbody>().AddForce (Vector3.back * 100f);
		}
		
		wCircle.tag = "Disable";
		
		foreach(Transform t in wCircle.transform)
		{
			t.tag = "Disable";
			
			if(t.name != "center")
			{
				// Gets the Collider on the same child through its Renderer, so each such child
				// needs a Renderer.
				t.GetComponent<Renderer>().GetComponent<Collider>().enabled = false;
			}
			
		}
		
		wCircle.transform.parent = null;
		Destroy(wCircle, 2f);
	}
	
	/// <summary>
	/// The board is always pushed along world forward with force 500, because the earlier force and
	/// direction are overwritten. Grandchild colliders are turned off so later shots pass through
	/// the falling board. It is removed after three seconds.
	/// </summary>
	void hitWoddenBoard(GameObject wBoard, Vector3 hitPoint)
	{
		SoundManager.PlaySound (6, 1);
		
		float minForceVal = 900f;
		
		Vector3 dir = (wBoard.transform.position - hitPoint);
		dir = dir.normalized;
			
		
		
		iTween.Stop(wBoard);
		
		minForceVal = 500f;
		dir = Vector3.forward;
		
		wBoard.GetComponent<Rigidbody>().isKinematic = false;
		wBoard.GetComponent<Rigidbody>().useGravity = true;
		wBoard.GetComponent<Rigidbody>().AddForceAtPosition(dir * minForceVal, hitPoint);
		
		wBoard.tag = "Disable";
		
		foreach(Transform t in wBoard.transform)
		{
			t.tag = "Disable";
			
			if(t.childCount > 0)
			{
				foreach(Transform tc in t)
				{
					tc.tag = "Disable";
			
					tc.GetComponent<Renderer>().GetComponent<Collider>().enabled = false;
				}
				
			}
			
		}
		
		wBoard.transform.parent = null;
		Destroy(wBoard, 3f);
	}
	
	/// <summary>
	/// Counts children already tagged Disable, including the part just hit. At exactly 2 the figure
	/// falls forward and is removed after three seconds; otherwise only sound 12 plays. For
	/// example, with three parts, the first hit gives a count of 1 and the second a count of 2,
	/// which topples it.
	/// </summary>
	void hitWoodenMan(GameObject wMan, Vector3 hitPoint)
	{
		float minForceVal = 500f;
		
		Vector3 dir = (wMan.transform.position - hitPoint);
		dir = dir.normalized;
		dir = Vector3.forward;
		int disableCount = 0;
		
		foreach(Transform t in wMan.transform)
		{
			if(t.tag == "Disable")
			{
				disableCount++;
			}
		}
		
		if(disableCount == 2 )
		{
			wMan.GetComponent<Rigidbody>().isKinematic = false;
			wMan.GetComponent<Rigidbody>().useGravity = true;
			
			wMan.GetComponent<Rigidbody>().AddForceAtPosition(dir * minForceVal, hitPoint);
			
			wMan.tag = "Disable";
			
			iTween.Stop(wMan);
        	
			wMan.transform.parent = null;
			Destroy(wMan, 3f);
			
			SoundManager.PlaySound (6, 1);
		}
		else
		{
			SoundManager.PlaySound (12, 1);
		}
		
	}
	
	/// <summary>
	/// Same rule as hitWoodenMan: a count of exactly 2 disabled parts topples the horse. It is
	/// removed after two seconds.
	/// </summary>
	void hitWoodenHorse(GameObject wHorse, Vector3 hitPoint)
	{
		
		
		Vector3 dir = (wHorse.transform.position - hitPoint);
		dir = dir.normalized;
		
		float minForceVal = 500f;
		dir = Vector3.forward;
		
		int disableCount = 0;
		
		foreach(Transform t in wHorse.transform)
		{
			if(t.tag == "Disable")
			{
				disableCount++;
			}
		}
		
		if(disableCount == 2 )
		{
			wHorse.GetComponent<Rigidbody>().isKinematic = false;
			wHorse.GetComponent<Rigidbody>().useGravity = true;
			wHorse.GetComponent<Rigidbody>().AddForceAtPosition(dir * minForceVal, hitPoint);
			
			wHorse.tag = "Disable";
			
			iTween.Stop(wHorse);
			
			wHorse.transform.parent = null;
			Destroy(wHorse, 2f);
			
			SoundManager.PlaySound (6, 1);
		}
		else
		{
			SoundManager.PlaySound (12, 1);
		}
		
	}
	
	/// <summary>
	/// Same rule again for a snowman, removed after one second. BodyTarget handling in
	/// collisionDetection runs after this and still reads the same snowman.
	/// </summary>
	void hitSnowMan(GameObject sMan, Vector3 hitPoint)
	{
		
		Vector3 dir = (sMan.transform.position - hitPoint);
		dir = dir.normalized;
		
		float minForceVal = 500f;
		dir = Vector3.forward;
		
		int disableCount = 0;
		
		foreach(Transform t in sMan.transform)
		{
			if(t.tag == "Disable")
			{
				disableCount++;
			}
		}
		
		if(disableCount == 2 )
		{
			sMan.GetComponent<Rigidbody>().isKinematic = false;
			sMan.GetComponent<Rigidbody>().useGravity = true;
			
			sMan.GetComponent<Rigidbody>().AddForceAtPosition(dir * minForceVal, hitPoint);
			
			sMan.tag = "Disable";
			
			iTween.Stop(sMan);
			
			sMan.transform.parent = null;
			Destroy(sMan, 1f);
			
			SoundManager.PlaySound (6, 1);
		}
		else
		{
			SoundManager.PlaySound (12, 1);
		}
		
	}
	
	/// <summary>
	/// Marks within 0.9 of the new hit are shifted 0.005 along -z, so overlapping marks sit at
	/// different depths. Null entries, from marks destroyed with their parent, are dropped, and the
	/// oldest is removed above eight. Each new mark is parented to the hit object so it moves and
	/// dies with it.
	/// </summary>
	void createBulletMark(Transform hitObj, Vector3 hitPos)
	{
		foreach(Transform t in BulletMarks)
		{
			if(t!=null && Vector3.Distance(hitPos, t.position) < 0.9f)
			{
				t.position = new Vector3(t.position.x, t.position.y , t.position.z - 0.005f);
			}
		}
		
		for(int i=0;i< BulletMarks.Count; i++)
		{
			if(BulletMarks[i] == null)
			{
				BulletMarks.RemoveAt(i);
				// The counter steps back after RemoveAt so the element that shifted into slot i is
				// still checked.
				i--;
			}
		}
		
		// The cap is checked before adding, so the list holds at most nine marks.
		if(BulletMarks.Count > 8)
		{
			GameObject oldMark = BulletMarks[0].gameObject;
			BulletMarks.RemoveAt(0);
			Destroy(oldMark);
		}
		
		GameObject mark = Instantiate(bulletMarkPref);
		mark.transform.position = new Vector3(hitPos.x, hitPos.y , hitPos.z - 0.005f);
		mark.name = mark.name.Split('(')[0] + BulletMarks.Count.ToString();
		BulletMarks.Add(mark.transform);
		
		mark.transform.parent = hitObj.transform;
		
	}
	
	int msgCount = 0;
	/// <summary>
	/// Shows the five praise words in turn, wrapping msgCount to 0 after the last. The text grows
	/// to double size in 0.2 s, shrinks after a one-second delay and is destroyed at 1.4 s.
	/// </summary>
	void createPopUp()
	{
		String[] popStr = new String[]{"Ace-High","Afly","Bully For You!","Daisy","Bullseye"};
			
		GameObject txtPop = Instantiate(GetComponent<InGameUIHandler>().textPrefab);
		txtPop.transform.position = new Vector3(20f,22f,-5f);
		txtPop.transform.localScale = new Vector3(0f,0f,0f);
		
		exSpriteFont txt = txtPop.GetComponent<exSpriteFont>();
		
		txt.topColor = new Color(0.972549f,0.88235295f,0.2901961f,1);
		txt.botColor = new Color(0.972549f,0.88235295f,0.2901961f,1);
		txt.text = popStr[msgCount];
		
		
		iTween.ScaleTo(txtPop, iTween.Hash("scale", new Vector3(2f,2f,2f),"time", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(txtPop, iTween.Hash("scale", new Vector3(0f,0f,0f),"time", 0.2f,"delay", 1f, "easetype", iTween.EaseType.linear));
		
		Destroy(txtPop, 1.4f);
		
		msgCount++;
		if(msgCount >= popStr.Length)
		{
			msgCount = 0;
		}
		
	}

	GameObject reloadText;
	/// <summary>
	/// Kept in reloadText so reloadGun can remove the prompt early. Otherwise it destroys itself
	/// after two seconds.
	/// </summary>
	void reloadPopUp()
	{
		reloadText = Instantiate(GetComponent<InGameUIHandler>().textPrefab);
		reloadText.transform.position = new Vector3(20f,20.5f,-5f);
		
		exSpriteFont txt = reloadText.GetComponent<exSpriteFont>();
		
		txt.topColor = new Color(0.972549f,0.88235295f,0.2901961f,1);
		txt.botColor = new Color(0.972549f,0.88235295f,0.2901961f,1);
		txt.text = "Reload Gun!";
		
		
		iTween.ScaleTo(reloadText, iTween.Hash("scale", new Vector3(2f,2f,2f),"time", 0.2f, "easetype", iTween.EaseType.easeInOutExpo));
		
		Destroy(reloadText, 2f);
	}

	/// <summary>
	/// Casts from camObj's camera through each touch that began this frame, or through the mouse on
	/// the click frame. Only a collider named Reload plays sound 17 and calls reloadGun.
	/// </summary>
	void multiTouchForReload()
	{

		Ray ray;
		RaycastHit hit;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			for(int i = 0 ; i <Input.touchCount; i++)
			{
				Touch touch = Input.touches[i];
				switch(touch.phase)
				{
					case TouchPhase.Began:
						ray = camObj.GetComponent<Camera>().ScreenPointToRay(touch.position);
						
						if(Physics.Raycast(ray, out hit))
						{
							if(hit.collider.gameObject.name == "Reload")
							{
								SoundManager.PlaySound(17, 1f);
								reloadGun();
							}
							
						}
						break;
				}
				
			}
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				
				Ray clickRay = camObj.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit clickHit;
				if (Physics.Raycast(clickRay, out clickHit))
				{
					if(clickHit.collider.gameObject.name == "Reload")
					{
						SoundManager.PlaySound(17, 1f);
						reloadGun();
					}
				}
			}
		}
	}
}
