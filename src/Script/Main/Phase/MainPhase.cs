/*
 * Empty phase derived from APhaseBase that adds no members of its own.
 */
using Dranonor;
using Script.Main.View;
using UnityEngine;

namespace Script.Main.Phase
{
	public class MainPhase : APhaseBase
	{
	}
}
