/*
 * Reads a job's XML settings: source and target paths, the CSV decimal separator and the
 * save-input format. The constructor loads at once after resetting defaults, so a value absent
 * from the XML stays empty, "." or None.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Threading;

using VALDEZO.Batch.Enums;


namespace VALDEZO.Batch
{
	class Model
	{
		private string sourceFile;
		private string targetFile;
		private string decimalSeparator = ".";
		private ESaveInputAsType saveInputAsType;

		public Model( string modelSource)
		{
			loadSource( modelSource);
		}

		public ESaveInputAsType SaveInputAsType { get => saveInputAsType; }

		public string DecimalSeparator { get => decimalSeparator; }
		public string SourceFile { get => sourceFile; }
		public string TargetFile { get => targetFile; }


		private void Clear()
		{
            sourceFile = string.Empty;
			targetFile = string.Empty;
			decimalSeparator = ".";

			saveInputAsType = ESaveInputAsType.None;
		}

		/// <summary>
		/// Expected shape under any root: &lt;Files&gt;&lt;SourceFile
		/// File="a.csv"/&gt;&lt;TargetFile
		/// File="b.csv"/&gt;&lt;/Files&gt;&lt;Options&gt;&lt;DecimalSeparator
		/// Csv=","/&gt;&lt;SaveInputAsType value="csv"/&gt;&lt;/Options&gt;. Options and its
		/// children may be left out; under Files both children and their attributes must exist.
		/// </summary>
		private void loadSource( string modelSource)
		{
			Clear();

			try
			{
				var oldCulture = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new CultureInfo("");

				var doc = new XmlDocument();
				doc.Load(modelSource);

				if (doc.InnerXml.Length > 0)
				{
					XmlNode node = doc.DocumentElement.SelectSingleNode("Files");
					if (node != null)
					{
						XmlNode snode;

						snode = node.SelectSingleNode("SourceFile");
						this.sourceFile = snode.Attributes["File"].Value;

						snode = node.SelectSingleNode("TargetFile");
						this.targetFile = snode.Attributes["File"].Value;
					}

					XmlNode onode = doc.DocumentElement.SelectSingleNode("Options");
					if (onode != null)
					{
						XmlNode snode;

						snode = onode.SelectSingleNode("DecimalSeparator");
						if (snode != null)
						{
							this.decimalSeparator = snode.Attributes["Csv"].Value;
						}

						snode = onode.SelectSingleNode("SaveInputAsType");
						if (snode != null)
						{
							// Enum.Parse is case-sensitive here, so the value must match "None",
							// "valdezo" or "csv" exactly.
							this.saveInputAsType = (ESaveInputAsType)Enum.Parse( typeof(ESaveInputAsType), snode.Attributes["value"].Value);
						}
					}

					Thread.CurrentThread.CurrentCulture = oldCulture;
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a missing file or required node, is rethrown with the
				// config path; Program logs it and stops its jobs.
				throw new Exception(string.Format("Error Load([{0}]) : {1}", modelSource, ex.Message));
			}
		}
	}
}
