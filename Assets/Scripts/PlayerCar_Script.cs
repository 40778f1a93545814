/*
 * Drives the player car through four WheelColliders and shares its driving state through static
 * flags. Every car object carries this script. In Awake, only the object named after
 * GameControl.PlayerCar stays active and becomes the camera target. Start looks up effect objects
 * by name, hands them to GameGUI, and sets speed limits and centre of mass per car. Each frame
 * Update sets drag and engine RPM, shifts gears, and tunes engine pitch. While Race is true it
 * runs ApplyRace for throttle, boost and overheating, and SteerCar for steering. Touch input on
 * the brake pedal and boost area sets the Brake and Boost flags that ApplyRace reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class PlayerCar_Script : MonoBehaviour {
    
    /// <summary>
    /// Static, and Start sets it to 1 for every car, so the 5 here does not reach SteerCar.
    /// </summary>
    [NonSerialized]
    public static float steerSensitivity = 5;
    
    /// <summary>
    /// Rigidbody velocity magnitude, rewritten each frame and compared against
    /// GameControl.NormalSpeed and TopSpeed.
    /// </summary>
    [NonSerialized]
    public static float currentSpeed;

    [NonSerialized]
    public static float Horizontal;
    
    /// <summary>
    /// Throttle sign used in torque formulas: 1 forward, -1 while braking, -0.5 for slow reverse
    /// from ApplyBrake.
    /// </summary>
    [NonSerialized]
    public static float Vertical;
    
    [NonSerialized]
    public static bool Race;
    
    [NonSerialized]
    public static bool Brake;
    
    [NonSerialized]
    public static bool Boost;

    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider BackLeftWheel;
    public WheelCollider BackRightWheel;
    /// <summary>
    /// Indexed by CurrentGear, so it needs at least one entry and CurrentGear must stay in range.
    /// </summary>
    public float[] GearRatio;
    public int CurrentGear;
    public float EngineTorque = 600.0f;
    public float MaxEngineRPM = 3000.0f;
    public float MinEngineRPM = 1000.0f;
    private float EngineRPM;
    public PlayerCars PlayerCar;
    private float CenterOfMassValue;
    private int Streer = 3;

    /// <summary>
    /// Collects deltaTime while the car is overheated; each time it passes timmerdelay it resets
    /// and one damage step is taken.
    /// </summary>
    private float timmer;
    private float timmerdelay = 0.4f;
    private GameObject BurnParticle;
    public Renderer  mainRenderer;
    private Texture  BurnedTex;
    private float lastTime;
    private AudioClip cardemagesound;

    /// <summary>
    /// Any value other than the exact string "True", including a missing key, pauses all audio.
    /// </summary>
    public virtual void Awake() {
        if (this.gameObject.name != GameControl.PlayerCar) {
                this.gameObject.SetActive(false);
        } else SmoothFollow.target = this.transform;
        if (PlayerPrefs.GetString("SoundEffect") == "True") {
            AudioListener.pause = false;
        } else AudioListener.pause = true;
    }

    // Use this for initialization
    
    public virtual void Start () {
        
        Race = false;
        Brake = false;
        Boost = false;
        BurnedTex = Resources.Load ("ScorchedEarth") as Texture2D;
        cardemagesound = Resources.Load ("Crash") as AudioClip;
       
        // GameObject.Find returns only active objects, so these must be active when Start runs;
        // they are hidden right after being found.
        GameGUI.BoostParticles = GameObject.Find("NosBoost");
        GameGUI.BoostParticles.SetActive (false);
        
         GameGUI.BrakeParticles = GameObject.Find("light_glows");
        GameGUI.BrakeParticles.SetActive (false);
        BurnParticle = GameObject.Find ("BurnParticle");
        BurnParticle.SetActive (false);
        
        lastTime = Time.time;
        // Restores normal time because the game-over path in ApplyRace slows time and then stops
        // it.
        Time.timeScale = 1;
        // The car name chooses the normal and boost speed caps and the centre-of-mass height. A
        // name matching none of the four leaves the previous static limits in place.
        if (GameControl.PlayerCar == "FerrariEnzo") {
					GameControl.GetInstance().SetSpeedLimits(140, 160);
					PlayerCar = PlayerCars.FERRARIENZO;
                    CenterOfMassValue = 0;
                    
				} else if (GameControl.PlayerCar == "Murcilago") {
                    GameControl.GetInstance().SetSpeedLimits(150, 170);
					PlayerCar = PlayerCars.MURCILAGO;
					CenterOfMassValue = 0;
				
				
				}  else if (GameControl.PlayerCar == "MiniCooper") {
					GameControl.GetInstance().SetSpeedLimits(130, 150);
					PlayerCar = PlayerCars.MINICOOPER;
					CenterOfMassValue = -0.4f;
				} else if (GameControl.PlayerCar == "RoadRunner") {
					GameControl.GetInstance().SetSpeedLimits(120, 140);
					PlayerCar = PlayerCars.ROADRUNNER;
					CenterOfMassValue = 0;
				}
				steerSensitivity = 1;
        // The MiniCooper's -0.4 lowers the centre of mass; the 0.2 x offset applies to every car.
        rigidbody.centerOfMass = new Vector3(0.2f, CenterOfMassValue, 0.0f);
	}
	
	// Update is called once per frame
	
	public virtual void Update () {
		
		// Drag grows with speed, e.g. 50 units/s gives 0.2.
		rigidbody.drag = rigidbody.velocity.magnitude / 250;
		currentSpeed = rigidbody.velocity.magnitude;
		
		// Average front wheel rpm times the current ratio, e.g. wheels at 400 and 420 with ratio 4
		// give 1640.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm)/2 * GearRatio[CurrentGear];
		ShiftGears();
		// Pitch rises from 1 to 2 with RPM, e.g. 1500 of 3000 gives 1.5; the next check caps it at
		// 2.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;

        if (audio.pitch >= 2.0f) {
            audio.pitch = 2.0f;
        }
		if (Race == true) {
            // ApplyRace runs synchronously up to its first yield, so starting it each frame
            // applies its throttle and heat logic once per frame.
            StartCoroutine(ApplyRace());
            SteerCar ();
        }
        
         // In level 4, side grip is lowered (front 0.2, back 0.25) every frame. WheelFrictionCurve
         // is a struct, so each curve is copied, edited and assigned back.
         if(Application.loadedLevel == 4) {
            WheelFrictionCurve frontRightWheelSidewaysForce = FrontRightWheel.sidewaysFriction;
            frontRightWheelSidewaysForce.stiffness = 0.2f;
            FrontRightWheel.sidewaysFriction = frontRightWheelSidewaysForce;
            
            WheelFrictionCurve frontLeftWheelSidewaysForce = FrontLeftWheel.sidewaysFriction;
            frontLeftWheelSidewaysForce.stiffness = 0.2f;
            FrontLeftWheel.sidewaysFriction = frontLeftWheelSidewaysForce;
            
            WheelFrictionCurve backLeftWheelSidewaysForce = BackLeftWheel.sidewaysFriction;
            backLeftWheelSidewaysForce.stiffness = 0.25f;
            BackLeftWheel.sidewaysFriction = backLeftWheelSidewaysForce;

            WheelFrictionCurve backRightWheelSidewaysForce = BackRightWheel.sidewaysFriction;
            backRightWheelSidewaysForce.stiffness = 0.25f;
            BackRightWheel.sidewaysFriction = backRightWheelSidewaysForce;
        }
        
         // Only Stationary touches press controls and only Ended touches release them. A touch
         // that moves does neither, so it leaves the current flag unchanged.
         foreach( Touch t in Input.touches)
        {
            if (t.phase == TouchPhase.Stationary)
            {
                    if(GameGUI.brakePadel.HitTest(t.position)) { Brake = true; ApplyBrake(150);}
                    if(GameGUI.BoostPos.Contains(t.position)) { Boost = true; 
                    }
            }
            
            if (t.phase == TouchPhase.Ended) {
                    if(GameGUI.brakePadel.HitTest(t.position)) { Brake = false; ApplyBrake(0);
                    GameGUI.BrakeParticles.SetActive (false);
                    }
                    if(GameGUI.BoostPos.Contains(t.position)) { Boost = false; GameGUI.tempIcon = false;
                    }
            }
        }
	}
	
	/// <summary>
	/// Per frame, heat drops by 0.3 and boosting adds 0.5, a net gain of 0.2. Above 100, heat is
	/// pinned at 101 and one damage step is taken every 0.4 s, which blinks the warning icon. After
	/// five steps, the next tick ends the game.
	/// </summary>
	public virtual IEnumerator ApplyRace() {
        if(Race == true) {
            if (GameGUI.CarTempurature > 0) {
                GameGUI.CarTempurature -= 0.3f; 
            }
            if(Brake == true) { Vertical = -1;
            } else if(GameGUI.demageCount <= 2) { Vertical = 1;}
            if(currentSpeed < GameControl.NormalSpeed) {
                // Torque falls as the ratio grows, e.g. 600 / 4 * 1 = 150. It is cut to zero once
                // speed reaches NormalSpeed.
                FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Vertical;
                FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Vertical;
            } else { 
                FrontLeftWheel.motorTorque = 0;
                FrontRightWheel.motorTorque = 0;
            }
    
        if (Boost == true && Brake == false) {
            // Boost overrides the cut above, allowing torque up to TopSpeed.
            if(currentSpeed < GameControl.TopSpeed) {
                FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Vertical;
                FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Vertical;
               }
                
            GameGUI.BoostParticles.SetActive (true);

            GameGUI.CarTempurature += 0.5f;
            
            if( GameGUI.CarTempurature <= 100) {
                // Cooling back to 100 or below clears damage, so game over needs overheating to
                // continue without a break.
                GameGUI.demageCount = 0;
                
            } else if(GameGUI.CarTempurature > 100) {
                GameGUI.CarTempurature = 101;
                timmer += Time.deltaTime;
                if(timmer > timmerdelay) {
                timmer = 0;
                    if(GameGUI.demageCount >= 5) {
                        Time.timeScale = 0.2f;
                        ApplyBrake(100);
                        FrontLeftWheel.motorTorque = 0;
                        FrontRightWheel.motorTorque = 0;
                        GameGUI.tempIcon = false;
                        ChangeMatColor();
                        BurnParticle.SetActive(true);
                        // WaitForSeconds uses scaled time, so at 0.2 this lasts about 5 real
                        // seconds before time stops.
                        yield return new WaitForSeconds(1f);
                        GameGUI.gameOver = true;
                        Time.timeScale = 0;
                        BurnParticle.SetActive(false);
                    } else {
                        GameGUI.demageCount++;
                        // The first step shows the icon and later steps toggle it, which makes it
                        // blink.
                        if(GameGUI.demageCount == 1) {
                            GameGUI.tempIcon = true;
                        } else if(GameGUI.tempIcon == true) {
                            GameGUI.tempIcon = false;
                        } else if(GameGUI.tempIcon == false) {
                            GameGUI.tempIcon = true;
                        }
                    }
                }
            }
          }
        }
       
    }
    
    /// <summary>
    /// Gives every material on the main renderer a dark tint, no specular, and the scorched
    /// texture.
    /// </summary>
    public virtual void ChangeMatColor() {
        foreach (Material material in mainRenderer.materials) {
            material.SetColor("_Color", new Color(0.165f, 0.165f, 0.165f, 1));
            material.SetColor("_SpecColor", new Color(0, 0, 0));
					material.SetTexture("_MainTex", BurnedTex);
        }
    }
    
    /// <summary>
    /// Accelerometer tilt takes priority over the keyboard axis. For example, speed 140, tilt 0.5
    /// and sensitivity 1 give (180/30 + 2) * 0.5 = 4 degrees. Angles are clamped to ±10, so low
    /// speeds reach the limit sooner.
    /// </summary>
    public virtual void SteerCar() {
        if (Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Horizontal") > 0 || Input.acceleration.x < 0 || Input.acceleration.x > 0) {
        
        float accel = 0;
        if(Input.acceleration.x != 0) {accel = Input.acceleration.x;} else {accel = Input.GetAxis("Horizontal");}
        float kurve = ((320 - currentSpeed) / 30 + 2) * accel * steerSensitivity;
                
            if(kurve > 10) {kurve = 10;} else if(kurve < -10) {kurve = -10;}
            
            FrontRightWheel.steerAngle = kurve;
            FrontLeftWheel.steerAngle = kurve;
           }
           
         else { 
            FrontRightWheel.steerAngle = 0;
            FrontLeftWheel.steerAngle = 0;
         }
        
    }
	
	public virtual void ShiftGears () {
		//this function is called every frame and shifts the gears of the vehicle up and down
		int AppropriateGear;
		
		//Check whether the RPM of the engine is greater than the MaxEngineRPM
		if (EngineRPM >= MaxEngineRPM) {
			//Cache the CurrentGear in a temporary variable
			AppropriateGear = CurrentGear;
			// If no gear fits, CurrentGear stays unchanged. Only the front-left wheel is tested
			// here, while EngineRPM averages both front wheels.
			for (int i = 0; i < GearRatio.Length; i ++) {
				//Iterate through the gears to find the one with the High enough Gear Ratio for the wheel to send the engines RPM down to an acceptable limit
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM) {
					//Shift to that gear
					AppropriateGear = i;
					break;
				}
			}
			//Set the current gear to the Apropriate gear that we have just found
			CurrentGear = AppropriateGear;
		}
		
		if (EngineRPM <= MinEngineRPM) {
			//Cache the CurrentGear in a temporary variable
			AppropriateGear = CurrentGear;
			for (int j = GearRatio.Length-1; j >= 0 ; j --) {
				//Iterate through the gears to find the one with a Gear Ratio high enough to bring the engines RPM up above the minimum
				if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM) {
					//Shift to that gear
					AppropriateGear = j;
					break;
				}
			}
			//Set the current gear to the Apropriate gear that we have just found
			CurrentGear = AppropriateGear;
		}
	}
	
	/// <summary>
	/// The crash sound plays at most once per 3 seconds; lastTime is set in Start, so hits in the
	/// first 3 seconds stay silent.
	/// </summary>
	public virtual void OnCollisionEnter (Collision other) {
		if(other.gameObject.tag == "Collider") {
			float timePassed = Time.time - lastTime;
			if(timePassed >= 3) {
				lastTime = Time.time;
				audio.PlayOneShot (cardemagesound);
			}
		}
	}
	
	/// <summary>
	/// Brakes only when rolling forward during a race; otherwise it does nothing while moving
	/// forward. Once the wheel is stopped or turning back, it releases the brakes and applies
	/// gentle reverse torque below speed 40.
	/// </summary>
	public virtual void ApplyBrake(int brake) {
		if (FrontLeftWheel.rpm > 0 && Race == true) {
            GameGUI.BrakeParticles.SetActive (true);
            FrontLeftWheel.brakeTorque  = brake;
    		FrontRightWheel.brakeTorque = brake;
		} else if (FrontLeftWheel.rpm <= 0) {
            GameGUI.BrakeParticles.SetActive (false);
            FrontLeftWheel.brakeTorque  = 0;
    		FrontRightWheel.brakeTorque = 0;
    		Vertical = -0.5f;
    		// car goes back slowly while below 40
    		if (currentSpeed < 40) {
                FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Vertical;
                FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Vertical;
            }
		}
	}
	
}
