// Stand-in for Unity's Standard Assets car (outside code): only what this game's scripts touch.
// Vehicle physics is the engine's and is not rebuilt, so cars do not drive.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		public WheelCollider[] m_WheelColliders = new WheelCollider[4];
	}

	public class CarAIControl : MonoBehaviour
	{
	}
}
