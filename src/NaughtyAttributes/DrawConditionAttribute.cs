/*
 * Declares a non-abstract NaughtyAttribute subclass with no members of its own.
 */
using UnityEngine;

namespace NaughtyAttributes
{
	public class DrawConditionAttribute : NaughtyAttribute
	{
	}
}
