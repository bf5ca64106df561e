// Stand-ins for the car package (UnityStandardAssets.Vehicles.Car: CarController, CarUserControl)
// and the AI-driver package (SAICSmartAICar). A car's physics is the engine's work: the host sets
// the car's speed as the engine's physics would.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    // The player's car.
    public class CarController : MonoBehaviour
    {
        // km/h
        public float CurrentSpeed;
        public bool checkAchimentKph;

        void Update()
        {
            if (CurrentSpeed >= 80f) checkAchimentKph = true;
        }
    }

    // The player's driving input.
    public class CarUserControl : MonoBehaviour { }
}

// The robber's AI driver.
public class SAICSmartAICar : MonoBehaviour { }
