using UnityEngine;

/// <summary>
/// The Play Games services handler that AchievementController keeps a field of; the sign-in and achievement
/// calls themselves go through AchievementController's static methods.
/// </summary>
public class PlayServicesHandler : MonoBehaviour
{
}
