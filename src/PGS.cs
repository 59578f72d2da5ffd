/*
 * PGS derives from _PGS and adds no members of its own.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class PGS : _PGS
{
}
