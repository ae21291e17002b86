/*
 * The root attribute type with no members, from which every attribute here derives.
 */
using System;

namespace NaughtyAttributes
{
	public class NaughtyAttribute : Attribute
	{
	}
}
