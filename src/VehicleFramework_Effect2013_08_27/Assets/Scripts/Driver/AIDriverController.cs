/*
 * Declares a Unity component with no members, so attaching it gives an object no behaviour.
 */
using UnityEngine;

public class AIDriverController : MonoBehaviour
{
}
