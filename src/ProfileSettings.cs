/*
 * Concrete, empty subclass that lets the abstract profile screen be attached.
 */
using Prime31;
using ZalraVio.Gaming.Engine;
using IxlaVel.Gaming.Engine;
using UnityEngine;

public class ProfileSettings : _ProfileSettings
{
}
