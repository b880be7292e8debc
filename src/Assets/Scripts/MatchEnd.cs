/*
 * Defines a Unity component whose only member is an empty constructor.
 */
using UnityEngine;

public class MatchEnd : MonoBehaviour
{
    public MatchEnd()
	{
	}
}
