/*
 * An empty abstract Unity component base and its empty concrete subclass in the global namespace.
 */
using UnityEngine;

using Prime31;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Config;

using IxlaVel.Gaming.Engine.Common;

public class InAppsSettings : _InAppsSettings {
}

namespace IxlaVel.Gaming.Engine.Common
{
	public abstract class _InAppsSettings : MonoBehaviour {
	}
}
