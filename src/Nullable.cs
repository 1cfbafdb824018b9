/*
 * Lets an instance be used as a condition that is true whenever the reference is not null.
 */
using System;
using UnityEngine;

public class Nullable
{
	
	public static implicit operator bool(Nullable o)
	{
		return !(o == null);
	}
	
}
