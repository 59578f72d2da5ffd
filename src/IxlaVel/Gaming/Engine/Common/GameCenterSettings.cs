/*
 * An empty abstract Unity component base, with a global-namespace subclass that adds nothing.
 */
using UnityEngine;

using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Config;

using IxlaVel.Gaming.Engine.Common;

public class GameCenterSettings : _GameCenterSettings {
}

namespace IxlaVel.Gaming.Engine.Common
{
	public abstract class _GameCenterSettings : MonoBehaviour {
	}
}
