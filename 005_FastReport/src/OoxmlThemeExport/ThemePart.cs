/*
 * Supplies the relation type and content type of a theme part for the OOXML export from encoded
 * strings, and writes an embedded theme resource from the executing assembly to disk.
 */
using System.IO;
using System.Reflection;
using FastReport.Export.OoXML;

namespace OoxmlThemeExport
{
	internal class ThemePart : DpI6DwUFmaxyX9oSest.OoxmlPartBase
	{
		public override string RelationType
		{
			get
			{
				return StringDecoder.iy("aAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbwBwAGUAbgB4AG0AbABmAG8AcgBtAGEAdABzAC4AbwByAGcALwBvAGYAZgBpAGMAZQBEAG8AYwB1AG0AZQBuAHQALwAyADAAMAA2AC8AcgBlAGwAYQB0AGkAbwBuAHMAaABpAHAAcwAvAHQAaABlAG0AZQA=");
			}
		}

		public override string ContentType
		{
			get
			{
				return StringDecoder.iy("YQBwAHAAbABpAGMAYQB0AGkAbwBuAC8AdgBuAGQALgBvAHAAZQBuAHgAbQBsAGYAbwByAG0AYQB0AHMALQBvAGYAZgBpAGMAZQBkAG8AYwB1AG0AZQBuAHQALgB0AGgAZQBtAGUAKwB4AG0AbAA=");
			}
		}

		public override string FileName
		{
			get
			{
				return StringDecoder.iy("");
			}
		}

		/// <summary>
		/// The target path is export.yXPnrIRfw() followed by fileName. The copy runs in 4096-byte
		/// chunks and stops after the first read that returns less than a full buffer. The resource
		/// stream is disposed only after the file stream is closed.
		/// </summary>
		public void WriteThemeResource(OOExportBase export, string partName, string fileName)
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(StringDecoder.iy("RgBhAHMAdABSAGUAcABvAHIAdAAuAEUAeABwAG8AcgB0AC4ATwBvAFgATQBMAC4AdABoAGUAbQBlADEALgB4AG0AbAA="));
			int bufferSize = 4096;
			int bytesRead = 0;
			byte[] buffer = new byte[bufferSize];
			using (FileStream fileStream = new FileStream(export.yXPnrIRfw() + fileName, FileMode.OpenOrCreate))
			{
				do
				{
					bytesRead = manifestResourceStream.Read(buffer, 0, bufferSize);
					fileStream.Write(buffer, 0, bytesRead);
				}
				while (bytesRead == bufferSize);
			}
			manifestResourceStream.Dispose();
		}
	}
}
