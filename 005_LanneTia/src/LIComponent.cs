/*
 * A value-type record of a component's name, full name, XML document and file flags, made
 * comparable so collections of it can be sorted by name.
 */
using System;
using System.Xml;

namespace LanneTia
{
	struct LIComponent : IComparable
	{
		public string name;
		public string fullName;
		public XmlDocument licXML;
		public bool hasLICfile;
		public bool hasIniFile;
		public bool isExpert;

		public LIComponent(string name, string fullName, bool hasLICfile, bool hasIniFile)
		{
			this.name = name;
			this.fullName = fullName;
			this.licXML = null;
			this.hasLICfile = hasLICfile;
			this.hasIniFile = hasIniFile;
			isExpert = false;
		}

		public int CompareTo(object obj)
		{
			// Anything that is not an LIComponent, null included, compares as equal (0) instead of
			// throwing.
			if (!(obj is LIComponent))
				return 0;
			LIComponent other = (LIComponent)obj;
			// Only name decides the order; fullName and the flags play no part.
			return name.CompareTo(other.name);
		}
	}
}
