/*
 * Describes code-assistance metadata as plain classes that XmlSerializer maps to XML. A
 * CodeAssistance root holds configurations, each with contexts listing intrinsic functions and
 * keywords, plus DirectX versions listing compile profiles. Properties marked XmlAttribute become
 * attributes; the rest become child elements.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace DirectXMetaData
{
	public class ProfileList : List< Profile >
	{
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create this list while
		/// reading.
		/// </summary>
		public ProfileList()
		{
		}
	}

	public class Configuration
	{
		[XmlAttribute]
		public string Name { get; set; }
		public List<Context> Contexts { get; set; }
	}

	public class CodeAssistance : Common.SavableObject< CodeAssistance >
	{
		public List< Configuration > CodeAssistanceConfigurations { get; set; }
		public List< DirectX > Versions { get; set; }
	}

	public class DirectX
	{
		[XmlAttribute]
		public string Version { get; set; }
		public ProfileList CompileProfiles { get; set; }
	}

	public class Context
	{
		[XmlAttribute]
		public string ContextExpression { get; set; }
		public List<Function> IntrinsicFunctions { get; set; }
		public List<Keyword> Keywords { get; set; }
	}

	public class Profile
	{
		[XmlAttribute]
		public string Name { get; set; }
		/// <summary>
		/// A string attribute only; no type here ties it to a Configuration object.
		/// </summary>
		[XmlAttribute]
		public string CodeAssistanceConfiguration { get; set; }
	}

	public class Function
	{
		[XmlAttribute]
		public string Name { get; set; }
		public string Description { get; set; }
		public string Definition { get; set; }
	}

	public class Keyword
	{
		[XmlAttribute]
		public string Name { get; set; }
		public string Description { get; set; }
		public string Definition { get; set; }
	}
}
