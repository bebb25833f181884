/*
 * Base for settings loaders that hold a file path, a protection flag, the raw file bytes and a key
 * table. Subclasses set fileName and bProtected, then call LoadDataFile or SaveDataFile to read or
 * write the whole file, passing it through the shared DataProtector when bProtected is set.
 */
using System;
using System.IO;
using System.Collections;
using Fenvevo.Core.Security.Protection;

namespace SELLELOR.Applications.MainDialog
{
	public abstract class BaseSettingLoader
    {
        protected string    fileName;
        protected byte[]    data;
		protected bool      bProtected;
		protected Hashtable table = new Hashtable();

        public BaseSettingLoader(){}
		
		public Hashtable Table
		{
			// Returns a shallow copy, so callers can add or remove keys without changing table.
			get {return (Hashtable)table.Clone(); }
		}
        
        // File IO
		protected byte[] LoadDataFile()
		{
			FileInfo fi = new FileInfo(fileName);
			
			if (fi.Exists)
			{
				FileStream fs = new FileStream(fileName,FileMode.Open);
				BinaryReader br = new BinaryReader(fs);

				try
				{
					if(bProtected)
						data = ProtectionService.Instance.DataProtector.Unprotect(br.ReadBytes((int)fs.Length));
					else
						data = br.ReadBytes((int)fs.Length);
				}
				finally
				{
					br.Close();
				}
			}
			else
			{
				data = null;
			}
			// Null when the file is missing; the result is also kept in the data field.
			return data;
		}

		protected void SaveDataFile(byte[] data) 
		{
			FileInfo fi = new FileInfo(fileName);
						
			if (fi.Exists)
			{
				fi.Delete();
			}
			// The parameter hides the field, so protecting it here leaves the data field
			// unchanged.
			if(bProtected)
				data = ProtectionService.Instance.DataProtector.Protect(data);

			// create default data directory
			string specialPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			string defaultPath = specialPath + @"\RDT tool";
			DirectoryInfo di1 = new DirectoryInfo(defaultPath);
			if (!di1.Exists) Directory.CreateDirectory(defaultPath);

			BinaryWriter bw = new BinaryWriter(new FileStream(fileName,FileMode.Create));
			try
			{
				bw.Write(data);
				bw.Flush();
			}
			finally
			{
				bw.Close();
			}
		}
	}
}
