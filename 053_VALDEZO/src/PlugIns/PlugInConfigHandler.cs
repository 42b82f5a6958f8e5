/*
 * Builds the plug-in list for a configuration section. Each child element names an assembly file,
 * taken relative to the folder holding this handler's assembly, and a class name. Each matching
 * class that implements IPlugIn is wrapped in a proxy with a sequential id, a display name from
 * PlugInNameAttribute when present, and an embedded icon when one is found. A failure on one
 * element is traced and that element is skipped, so later elements still load.
 */
using SellaVia;
using SellaVia.Common;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml.XPath;

namespace VALDEZO.PlugIns
{

	public class PlugInConfigHandler : IConfigurationSectionHandler
	{
		/// <summary>
		/// The counter is shared by every element this handler instance processes and is
		/// incremented before each proxy is made, so the first id is "1".
		/// </summary>
		private int ID = 0;

		public object Create(object parent, object configContext, System.Xml.XmlNode section)
		{


			List<IPlugInProxy> result = new List<IPlugInProxy>();

			//Read all PlugIns
			foreach (System.Xml.XmlNode child in section.ChildNodes)
			{
				LoadPlugIn(child, result);
			}

			return result;
		}

		private void LoadPlugIn(System.Xml.XmlNode refNode, List<IPlugInProxy> PlugInList)
		{
			var strType = string.Empty;
			string strAssembly = null;
			var AutoInstance = false;

			try
			{
				// Skips elements whose markup contains a comment opener or an escaped comment
				// closer.
				if (refNode.OuterXml.Contains("<!--") || refNode.OuterXml.Contains("--&gt"))
				{
					return;
				}

				strType = XML.GetAttributes<string>(refNode, "type", "");
				strAssembly = XML.GetAttributes<string>(refNode, "assembly", "");
				AutoInstance = XML.GetAttributes<bool>(refNode, "AutoInstance", false);


				strAssembly = strAssembly.Trim();

				// Makes the relative name start with a backslash; for example, "Foo.dll" becomes
				// "\Foo.dll".
				if ((strAssembly.IndexOf('\\') != 0))
				{
					strAssembly = "\\" + strAssembly;
				}

				// The base folder is the one holding this handler's own assembly, taken from its
				// CodeBase URI.
				Uri UriAssemblyFile = new Uri(typeof(PlugInConfigHandler).Assembly.CodeBase);
				var CallingAssemblyPath = UriAssemblyFile.LocalPath;
				FileInfo assemblyFile = new FileInfo(CallingAssemblyPath);
				CallingAssemblyPath = assemblyFile.DirectoryName;
				if ((CallingAssemblyPath[CallingAssemblyPath.Length - 1].ToString() != "\\"))
				{
					CallingAssemblyPath += "\\";
				}
				CallingAssemblyPath += strAssembly;

				// A missing assembly file is skipped without any trace output.
				if (!System.IO.File.Exists(CallingAssemblyPath))
				{
					return;
				}
				{
					System.Reflection.Assembly asmbl = System.Reflection.Assembly.LoadFrom(CallingAssemblyPath);


					foreach (Type pluginType in asmbl.GetTypes())
					{
						// Takes only classes whose simple name equals the configured type; the
						// interface is looked up by name, so any interface called IPlugIn matches.
						if (pluginType.IsClass && ((pluginType.GetInterface(typeof(IPlugIn).Name) != null) && pluginType.Name == strType))
						{

							object[] nameAttributes = pluginType.GetCustomAttributes(typeof(PlugInNameAttribute), false);


							string typeName = pluginType.Name;

							if (nameAttributes.Length > 0)
							{
								typeName = ((PlugInNameAttribute)(nameAttributes[0])).Name;
							}


							ID++;

							// The icon is the first manifest resource whose name contains
							// "<type>.ico"; for example, "MyPlugIn.ico" matches
							// "Company.MyPlugIn.ico".
							string SearchIconResString = GetResName(asmbl, string.Format("{0}.{1}", strType, "ico"));
							if (SearchIconResString.Length > 0)
							{
								Image myimage = Image.FromStream(asmbl.GetManifestResourceStream(SearchIconResString));
								PlugInList.Add(new PlugInProxy(ID.ToString(), typeName, pluginType, AutoInstance, myimage));
							}
							else
							{
								PlugInList.Add(new PlugInProxy(ID.ToString(), typeName, pluginType, AutoInstance, null));
							}
						}
					}

				}
			}
			catch (Exception ex)
			{
				// A load failure, a GetTypes failure or a bad icon stream is traced with the
				// configured type name, and proxies already added for this element stay in the
				// list.
				Trace.WriteLine(string.Format("{0}: {1}", strType, ex.Message), "LoadPlugIn");
			}


		}

		private string GetResName(Assembly asmbl, string SearchIconResString)
		{

			var IEresNames = asmbl.GetManifestResourceNames();
			int I;

			// Uses a substring match, so the first resource name containing the text wins; an
			// empty string means no icon was found.
			for (I = 0; (I <= (IEresNames.Length - 1)); I++)
			{
				if (IEresNames[I].IndexOf(SearchIconResString) >= 0)
				{
					return IEresNames[I];
				}
			}

			return string.Empty;
		}
	}
}
