/*
 * Keeps the workspace's discovery targets, IP ranges, SNMP v1/v2 and v3 settings and a user
 * account in one shared instance, and moves them to and from an XML document. Load takes the bytes
 * from LoadDataFile, parses them and copies each section present into the fields. Save writes
 * every field back as XML and passes the bytes to SaveDataFile. Both file calls and the path and
 * protection fields come from BaseSettingLoader.
 */
#define DEBUG
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using log4net;

using SELLELOR.Applications.MainDialog.Application.Discovery;
 
namespace SELLELOR.Applications.MainDialog
{
	public class WorkspaceSettingsLoader : BaseSettingLoader

	{
		#region Private attributes

		/// <summary>
		/// These defaults stand until Load finds the matching section; a section absent from the
		/// file leaves them unchanged.
		/// </summary>
		private bool bSNMPv3_UseSnmpV3=false;
		private string sSNMPv3_UserName="";
		private string sSNMPv3_Password="";
		private string sSNMPv3_PrivacyPassword="";
		private string sSNMPv3_Hash="";
		private string sSNMPv3_Encryption = "";
		private bool bSNMPv3_Authentication=false;
		private bool bSNMPv3_Privacy=false;

		private string readCommunity = "public";
		private string writeCommunity = "public";
		private int snmpTimeout = 3;
		private int snmpRetries = 0;

		private string sUserAccount_UserName="";
		private string sUserAccount_Password="";

		/// <summary>
		/// Targets hold strings and Ranges hold IPRange objects; Load and Save cast on these types.
		/// </summary>
		private ArrayList alTargets;
		private ArrayList alRanges;

		#endregion // Private attributes

		#region Singleton Membership

		private static WorkspaceSettingsLoader instance = null;
		/// <summary>
		/// The store lives in the per-user application data folder, so each user has a separate
		/// workspace file.
		/// </summary>
		private WorkspaceSettingsLoader()
		{
			fileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\RDT tool\ws.data";
			bProtected = true;
			alTargets = new ArrayList();	
			alRanges  = new ArrayList();	
		}
		/// <summary>
		/// Created on first access; every caller then shares the same instance and therefore the
		/// same target and range lists.
		/// </summary>
		public static WorkspaceSettingsLoader Instance
		{
			get
			{
				if (instance == null) 
				{
					instance = new WorkspaceSettingsLoader();
				}
				return instance;
			}
		}

		#endregion // Singleton membership

		#region Public properties

		/// <summary>
		/// Returns the live list, not a copy: callers add and remove entries here, and Save writes
		/// whatever the list holds at that moment.
		/// </summary>
		public ArrayList Targets
		{
			get
			{
				return this.alTargets;
			}
		}

		public ArrayList Ranges
		{
			get
			{
				return this.alRanges;
			}
		}

		public bool UseSnmpV3
		{
			get
			{
                return this.bSNMPv3_UseSnmpV3;
			}
			set
			{
				this.bSNMPv3_UseSnmpV3 = value;
			}
		}

		public string V3Username
		{
			get
			{
				return this.sSNMPv3_UserName;
			}
			set
			{
				this.sSNMPv3_UserName = value;
			}
		}

		public string V3Password
		{
			get
			{
				return this.sSNMPv3_Password;
			}
			set
			{
				this.sSNMPv3_Password = value;
			}
		}

		public string V3PrivacyPassword
		{
			get
			{
				return this.sSNMPv3_PrivacyPassword;
			}
			set
			{
				this.sSNMPv3_PrivacyPassword = value;
			}
		}

		public string V3Hash
		{
			get
			{
				return this.sSNMPv3_Hash;
			}
			set
			{
				this.sSNMPv3_Hash = value;
			}
		}

		public string V3Encryption
		{
			get
			{
				return this.sSNMPv3_Encryption;
			}
			set
			{
				this.sSNMPv3_Encryption = value;
			}
		}

		public bool V3Authentication
		{
			get
			{
				return this.bSNMPv3_Authentication;
			}
			set
			{
				this.bSNMPv3_Authentication = value;
			}
		}

		public bool V3Privacy
		{
			get
			{
				return this.bSNMPv3_Privacy;
			}
			set
			{
				this.bSNMPv3_Privacy = value;
			}
		}

		public int SnmpTimeout
		{
			get
			{
				return this.snmpTimeout;
			}
			set
			{
				this.snmpTimeout = value;
			}
		}

		public int SnmpRetries
		{
			get
			{
				return this.snmpRetries;
			}
			set
			{
				this.snmpRetries = value;
			}
		}

		public string ReadCommunity
		{
			get
			{
				return this.readCommunity;
			}
			set
			{
				this.readCommunity = value;
			}
		}

		public string WriteCommunity
		{
			get
			{
				return this.writeCommunity;
			}
			set
			{
				this.writeCommunity = value;
			}
		}
		
		
		public string UserAccountUsername
		{
			get
			{
				return this.sUserAccount_UserName;
			}
			set
			{
				this.sUserAccount_UserName = value;
			}
		}

		public string UserAccountPassword
		{
			get
			{
				return this.sUserAccount_Password;
			}
			set
			{
				this.sUserAccount_Password = value;
			}
		}

		#endregion // Public properties

		#region Exposed methods

		/// <summary>
		/// Returns false only when LoadDataFile yields null, and then leaves all fields as they
		/// were. Sections are found by path, so their order in the file does not matter.
		/// </summary>
		public bool Load()
		{
			bool res = false;
			byte[] dataFile = LoadDataFile();
			if (dataFile != null)
			{
				res = true;
				MemoryStream stream = new MemoryStream(dataFile);
				XmlDocument doc = new XmlDocument();
				doc.Load(stream);
				XmlNode nd = doc.SelectSingleNode("root/SNMP");
				if (nd != null)
				{
					// Once a section exists, each attribute it reads must be present: GetNamedItem
					// returns null for a missing one, and reading Value then throws.
					this.snmpRetries = Convert.ToInt32(nd.Attributes.GetNamedItem("SnmpRetries").Value);
					this.snmpTimeout = Convert.ToInt32(nd.Attributes.GetNamedItem("SnmpTimeout").Value);
					this.readCommunity = nd.Attributes.GetNamedItem("ReadCommunity").Value;
					this.writeCommunity = nd.Attributes.GetNamedItem("WriteCommunity").Value;
				}

				XmlNode nv3 = doc.SelectSingleNode("root/SNMPv3");
				if (nv3 != null)
				{
					// Convert.ToBoolean matches "True" and "False" regardless of case, which is
					// what Convert.ToString wrote in Save.
					this.bSNMPv3_UseSnmpV3 = Convert.ToBoolean(nv3.Attributes.GetNamedItem("use").Value);
					this.sSNMPv3_UserName = nv3.Attributes.GetNamedItem("username").Value;
					this.sSNMPv3_Password = nv3.Attributes.GetNamedItem("password").Value;
					this.sSNMPv3_PrivacyPassword = nv3.Attributes.GetNamedItem("privacyPassword").Value;
					this.bSNMPv3_Authentication = Convert.ToBoolean(nv3.Attributes.GetNamedItem("authentication").Value);
					this.sSNMPv3_Hash = nv3.Attributes.GetNamedItem("hash").Value;
					this.bSNMPv3_Privacy = Convert.ToBoolean(nv3.Attributes.GetNamedItem("privacy").Value);
					this.sSNMPv3_Encryption = nv3.Attributes.GetNamedItem("encryption").Value;
				}

				XmlNode nu = doc.SelectSingleNode("root/UserAccount");
				if (nu != null)
				{
					this.sUserAccount_UserName = nu.Attributes.GetNamedItem("username").Value;
					this.sUserAccount_Password = nu.Attributes.GetNamedItem("password").Value;
				}									


				// Entries are added to the lists, which are never cleared here, so a second Load
				// merges with what is already held instead of replacing it.
				XmlNode nt = doc.SelectSingleNode("root/targets");
				if (nt != null)
				{
					for(int i=0;i<nt.ChildNodes.Count;i++)
					{
						XmlNode n = nt.ChildNodes.Item(i);

						if (n.Name == "target")
						{
							// An empty target is saved as an element with no text and reads back
							// as "".
							string target = n.InnerText;
							if (!alTargets.Contains(target))
							{
								alTargets.Add(target);						
							}
						}
							
						if (n.Name == "range")
						{
							string[] t = n.InnerText.Split('-');
							if (t.Length > 1)
							{
								Applications.MainDialog.Application.Discovery.IPRange r = new SELLELOR.Applications.MainDialog.Application.Discovery.IPRange();
								r.FirstIP = t[0];
								r.LastIP = t[1];
								// Like targets, a range already held is not added again.
								bool bKnown = false;
								foreach (IPRange k in alRanges)
									bKnown |= k.FirstIP == r.FirstIP && k.LastIP == r.LastIP;
								if (!bKnown)
									alRanges.Add(r);
							}			
						}
					}
				}								
			}
			return res;
		}
		
		public void Save()
		{
			// Builds the whole document in memory first, so SaveDataFile receives it in one piece.
			MemoryStream stream = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			XmlWriter writer = XmlWriter.Create(stream,settings);

			writer.WriteStartDocument();
			writer.WriteStartElement("root");
			
			// Targets and ranges share the single "targets" element; Load tells them apart by
			// element name, so the targets-then-ranges order written here is not required.
			writer.WriteStartElement("targets");
			// save target list
			for(int t=0;t<alTargets.Count;t++)
			{
				writer.WriteStartElement("target");
				// This cast throws if something other than a string was put into Targets.
				writer.WriteValue((string)alTargets[t]);
				writer.WriteEndElement();
			}
			// save range list
			for(int r=0;r<alRanges.Count;r++)
			{
				writer.WriteStartElement("range");
				Applications.MainDialog.Application.Discovery.IPRange o = (Applications.MainDialog.Application.Discovery.IPRange)alRanges[r];
				// The '-' joining the two addresses is the separator Load splits on; an address
				// that itself contained '-' would split wrongly on reload.
				writer.WriteValue(o.FirstIP+"-"+o.LastIP);
				writer.WriteEndElement();
			}			
			writer.WriteEndElement();
		

			writer.WriteStartElement("SNMP");
			writer.WriteAttributeString("SnmpRetries",this.snmpRetries.ToString());
			writer.WriteAttributeString("SnmpTimeout",this.snmpTimeout.ToString());
			writer.WriteAttributeString("ReadCommunity",this.readCommunity);
			writer.WriteAttributeString("WriteCommunity",this.writeCommunity);
			writer.WriteEndElement();

			writer.WriteStartElement("SNMPv3");
			// Booleans are written as "True" or "False", which Load converts back with
			// Convert.ToBoolean.
			writer.WriteAttributeString("use",Convert.ToString(this.bSNMPv3_UseSnmpV3));
			writer.WriteAttributeString("username",this.sSNMPv3_UserName);
			writer.WriteAttributeString("password",this.sSNMPv3_Password);
			writer.WriteAttributeString("privacyPassword",this.sSNMPv3_PrivacyPassword);
			writer.WriteAttributeString("authentication",Convert.ToString(this.bSNMPv3_Authentication));
			writer.WriteAttributeString("hash",this.sSNMPv3_Hash);
			writer.WriteAttributeString("privacy",Convert.ToString(this.bSNMPv3_Privacy));
			writer.WriteAttributeString("encryption",this.sSNMPv3_Encryption);
			writer.WriteEndElement();

			writer.WriteStartElement("UserAccount");
			writer.WriteAttributeString("username",this.sUserAccount_UserName);
			writer.WriteAttributeString("password",this.sUserAccount_Password);
			writer.WriteEndElement();

			writer.WriteEndElement();

			// The writer must be flushed and closed before ToArray, otherwise buffered output
			// would be missing from the bytes saved.
			writer.Flush();
			writer.Close();
			byte[] b = stream.ToArray();
			SaveDataFile(b);
		}
        #endregion // Exposed methods

	}
}
