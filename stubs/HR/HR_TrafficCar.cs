// Stand-in for the game-play asset's traffic: a car that stands where the scene puts it. It takes no
// input and is no RCC car, so the player's controls, the race camera and the AI leave it alone; the
// player's HR_PlayerHandler counts a near miss when it passes one closely.
using UnityEngine;

public class HR_TrafficCar : MonoBehaviour
{
}
