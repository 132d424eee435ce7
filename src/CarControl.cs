/*
 * Drives a two-wheeled vehicle through the motors of its two WheelJoint2D wheels. TurnRight and
 * TurnLeft store a signed speed and raise a flag, and Update applies it on the next frame through
 * AddForce. TurnRightUp and TurnLeftUp set the speed to zero and apply it at once.
 */
using UnityEngine;

public class CarControl : MonoBehaviour 
{
	public WheelJoint2D leftWheel;
	public WheelJoint2D rightWheel;

	public GameObject leftPoint;
	public GameObject rightPoint;

	private Rigidbody2D mRig;
	/// <summary>
	/// AddForce writes this value to both wheel motors.
	/// </summary>
	private float motorSpeed = 300.0f; 
	/// <summary>
	/// A right turn uses -300, and TurnLeft negates it to +300.
	/// </summary>
	private float mMotorSpeedRight = -300.0f; 
	private float mHight;

	private bool  mIsAddForce;
	void Awake()
	{
		mRig = gameObject.GetComponent<Rigidbody2D> ();

	}

	public void Reset()
	{

		gameObject.SetActive (true);
		transform.localEulerAngles = Vector3.zero;
	}

	public void AddForce()
	{
		JointMotor2D leftmotor = leftWheel.motor;
		JointMotor2D rightmotor = rightWheel.motor;
		rightmotor.motorSpeed = motorSpeed;
		leftmotor.motorSpeed = motorSpeed;
		rightmotor.maxMotorTorque = 400;
		leftmotor.maxMotorTorque = 400;
		leftWheel.motor = leftmotor;
		rightWheel.motor = rightmotor;
			
	}

	public void TurnRightUp()
	{
		motorSpeed = 0.0f; 
		AddForce ();	
	}

	public void TurnLeftUp()
	{
		motorSpeed = 0.0f; 
		AddForce ();	
	}



	public void TurnRight()
	{
		if(GameManager.Instance.level == 1)
		{
			GameManager.Instance.levelCurrent.SetActiveTutor(false);
		}
		motorSpeed = mMotorSpeedRight; 
		mIsAddForce = true;
	}

	public void TurnLeft()
	{
		motorSpeed = mMotorSpeedRight * -1.0f; 
		mIsAddForce = true;
	}

	void Update()
	{
		if(mIsAddForce)
		{
			AddForce ();
			// The flag is cleared so each turn call applies the motors once.
			mIsAddForce = false;
		}
	}


}
