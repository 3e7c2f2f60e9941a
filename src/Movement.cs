/*
 * Empty base class; other components toggle its enabled flag to freeze movement.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
}
