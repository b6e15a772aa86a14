// Stand-in for the Realistic Car Controller package: the car controller (canControl, and speed in
// km/h worked out each frame from how far the car moved), the shared steering settings and the
// camera's target. The host's drive command moves the car only while canControl is on.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public bool canControl = true;
	public float speed;
	Vector3 lastPosition;

	void Start () {
		lastPosition = transform.position;
	}

	void Update () {
		if (Time.deltaTime > 0f) speed = Vector3.Distance (transform.position, lastPosition) / Time.deltaTime * 3.6f;
		lastPosition = transform.position;
	}
}

public class RCC_Settings {
	static RCC_Settings instance;
	public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings ()); } }

	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}

public class RCC_Camera : MonoBehaviour {
	public RCC_CarControllerV3 playerCar;
}
