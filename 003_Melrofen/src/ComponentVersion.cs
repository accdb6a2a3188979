/*
 * Pairs a name with a Version and orders instances by version alone, so the name never affects
 * sorting.
 */
using System;

internal class ComponentVersion : IComparable<ComponentVersion>
{
	private string name;

	public string Name
	{
		get
		{
			return this.name;
		}
	}

	private Version version;

	public Version Version
	{
		get
		{
			return this.version;
		}
	}

	public ComponentVersion(string name, Version version)
	{
		this.name = name;
		this.version = version;
	}

	public int CompareTo(ComponentVersion other)
	{
		// A null other throws here, and equal versions compare as zero.
		return this.version.CompareTo(other.version);
	}
}
