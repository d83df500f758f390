using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using ATSIICore;
using ATSIICore.Profiling;
using ATSIICore.Util;

namespace JobData
{
	/// <summary>
	/// Projects kept in one XML file instead of the database: a &lt;Projects&gt; element with one
	/// &lt;Project name="..."&gt; element per project holding the serialized project.
	/// Profiling targets come from the source handed in; profiling options and environment
	/// are kept in the serialized project itself.
	/// </summary>
	public class XMLProjectDataSource : ProjectDataSource
	{
		private string m_strFileName;
		private IProfilingTargetDataSource m_profilingTargetDataSource;

		public XMLProjectDataSource(string strFileName, IProfilingTargetDataSource profilingTargetDataSource, IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
			: base(configurationSettings, pressToolIniFile, ats2INIFile)
		{
			if (strFileName == null)
			{
				throw new ArgumentNullException("strFileName");
			}
			m_strFileName = strFileName;
			m_profilingTargetDataSource = profilingTargetDataSource;
		}

		/// <summary>
		/// Every call rereads the file. When the file does not exist, an empty in-memory Projects
		/// document is used, and nothing is written until a save.
		/// </summary>
		private XmlDocument LoadDocument()
		{
			XmlDocument doc = new XmlDocument();
			if (File.Exists(m_strFileName))
			{
				doc.Load(m_strFileName);
			}
			else
			{
				doc.AppendChild(doc.CreateElement("Projects"));
			}
			return doc;
		}

		private XmlElement FindProject(XmlDocument doc, string name)
		{
			foreach (XmlElement element in doc.DocumentElement.ChildNodes)
			{
				// Names compare exactly, case included, and the first match wins.
				if (element.GetAttribute("name") == name)
				{
					return element;
				}
			}
			return null;
		}

		public override Project LoadProject(string name)
		{
			XmlElement element = FindProject(LoadDocument(), name);
			if (element == null)
			{
				return null;
			}
			// The element text is the Base64 form of the BinaryFormatter output written by
			// Serialize.
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(element.InnerText)))
			{
				return (Project)new BinaryFormatter().Deserialize(stream);
			}
		}

		public override void RemoveProject(string name)
		{
			XmlDocument doc = LoadDocument();
			XmlElement element = FindProject(doc, name);
			if (element != null)
			{
				// The file is saved only when something was removed.
				doc.DocumentElement.RemoveChild(element);
				doc.Save(m_strFileName);
			}
		}

		public override ArrayList ListProjectNames()
		{
			ArrayList names = new ArrayList();
			foreach (XmlElement element in LoadDocument().DocumentElement.ChildNodes)
			{
				names.Add(element.GetAttribute("name"));
			}
			return names;
		}

		/// <summary>
		/// Returns 1 when the project was renamed, 0 when there is no such project or the new
		/// name is taken.
		/// </summary>
		public override int RenameProject(string strCurrentName, string strNewName)
		{
			XmlDocument doc = LoadDocument();
			XmlElement element = FindProject(doc, strCurrentName);
			// Renaming a project to its current name also returns 0, because that name is found.
			if (element == null || FindProject(doc, strNewName) != null)
			{
				return 0;
			}
			// This reads the file once more to deserialize the project. The stored project's
			// StrName is updated so that it matches the attribute.
			Project project = LoadProject(strCurrentName);
			project.StrName = strNewName;
			element.SetAttribute("name", strNewName);
			element.InnerText = Serialize(project);
			doc.Save(m_strFileName);
			return 1;
		}

		public override void StoreProject(Project project)
		{
			XmlDocument doc = LoadDocument();
			// The element is found by StrName: an existing one is overwritten, and otherwise a new
			// one is appended.
			XmlElement element = FindProject(doc, project.StrName);
			if (element == null)
			{
				element = doc.CreateElement("Project");
				element.SetAttribute("name", project.StrName);
				doc.DocumentElement.AppendChild(element);
			}
			element.InnerText = Serialize(project);
			// The whole file is rewritten on every store.
			doc.Save(m_strFileName);
		}

		private static string Serialize(Project project)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, project);
				return Convert.ToBase64String(stream.ToArray());
			}
		}

		protected override IProfilingOptionsDataSource GetProfilingOptionsDataSource()
		{
			return null;
		}

		protected override IProfilingEnvironmentDataSource GetProfilingEnvironmentDataSource()
		{
			return null;
		}

		protected override IProfilingTargetDataSource GetProfilingTargetDataSource()
		{
			return m_profilingTargetDataSource;
		}
	}
}
