/*
 * Provides a setup wizard page where the user picks an error folder and a deleted-files folder,
 * and stores them through ErrorFolderSettings and RecycleBinSettings. On Load, SetInitialData
 * fills the text boxes from stored settings or from defaults under the user's Personal folder, and
 * publishes both paths in the static errorSummary and deleteSummary fields, which the browse and
 * TextChanged handlers then keep current. The caller is expected to run checkOtherFolder first,
 * which compares both paths with the monitoring, receiving and distribution folders and leaves
 * messages on the error provider. SavePreferences then re-checks the paths and refuses to save
 * while a message remains on the error-folder label. This page enables the parent
 * SetUpWizardDlg2's Next button while the error folder text is non-empty and disables it when the
 * text is empty.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using log4net;
using SELLELOR.Data.EnvironmentData;
using SELLELOR.Data.EnvironmentData.ValueObject;
using SELLELOR.Data.FolderOperator;
using System.Reflection;
using SELLELOR.Applications.MainDialog.Application.SetupWizard;
using SELLELOR.Controller.SendFileController;
using System.Resources;
using SELLELOR.Applications.MainDialog.GUI;
using SELLELOR.Applications.OptionSettings.GUI;

namespace SELLELOR.Applications.MainDialog.Application.SetupWizard
{
	/// <summary>
	/// Summary description for DeleteAndErrorFolderSettings.
	/// </summary>
	public class DeleteAndErrorFolderSettings : SetUpWizardPage
	{
		/// <summary>
		/// Recycle bin options with no control on this page: SetInitialData loads them, or sets
		/// defaults, and setRecycleBin writes them back unchanged beside the chosen folder path.
		/// </summary>
		private bool keepDeleted;
		private bool enableCapacity;
		private int	capacitySize;
        /// <summary>
        /// Shared logger for every instance of this page; handlers log entry at Debug and swallowed
        /// exceptions at Error.
        /// </summary>
        internal static ILog logger = LogManager.GetLogger("SELLELOR.log");
		private SELLELOR.Data.EnvironmentData.OptionSettings		    optionSettings = new SELLELOR.Data.EnvironmentData.OptionSettings();
		private ErrorFolderSettings		errorFolderSettings = new ErrorFolderSettings();
		private RecycleBinSettings		recycleBinSettings = new RecycleBinSettings();
		private FolderOperatorController	folderOperatorController = new FolderOperatorController();
		/// <summary>
		/// Static, so each field holds the last path written by any instance of this page, not just
		/// the current one.
		/// </summary>
		public static String errorSummary;
		public static String deleteSummary;
		/// <summary>
		/// Set by checkErrorFolder when any error-folder check fails; while true, the Validating
		/// handler skips its character check so it does not overwrite the failing check's message.
		/// </summary>
		private bool error = false;
		/// <summary>
		/// Set by checkDeletedFolder when any deleted-folder check fails; setNextAccess clears the
		/// deleted-folder label's message only when this is false.
		/// </summary>
		private bool deletedFolderError = false;
        /// <summary>
        /// Looked up by SavePreferences for its duplicate, network-path and save-failure messages;
        /// other messages come from MainList or OptionSettingsDlg resource managers.
        /// </summary>
        public static ResourceManager resmgr = new ResourceManager("SELLELOR.Applications.MainDialog.Resources.StringResources", Assembly.GetExecutingAssembly());
        private Button buttonBrowse;
        private Label labelError;
        private Label labelSelectFolder;
        private TextBox textBox_ErrorFolder;
        private Label selectFolderLabel2;
        private Button button_BrowseBin;
        private TextBox textBox_BinFolder;
        private Label label3;
        private ErrorProvider errorProvider1;
        /// <summary>
        /// Owns the components created with it, including the error providers, and is disposed in
        /// Dispose.
        /// </summary>
        private IContainer components = null;

		public DeleteAndErrorFolderSettings()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Replaces the provider built in InitializeComponent with a CustomErrorProvider on the
            // same container; ContainerControl must be set again because the designer set it only
            // on the replaced instance.
            this.errorProvider1 = new CustomErrorProvider(components);
            this.errorProvider1.ContainerControl = this;

		}

		//---------------------------------------------------------------------
		// Private methodes
		//---------------------------------------------------------------------
		private void SetInitialData()
		{
			// Default path is the Personal folder path with a resource suffix appended by plain
			// concatenation, so the suffix must supply any leading separator.
			String	errorFolderPath  = 	System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + MainList.resmgr.GetString("IDS_DEFAULT_ERROR_FOLDER_PATH");
			String	deletedFolderPath  = 	System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + MainList.resmgr.GetString("IDS_DEFAULT_DELETED_FOLDER_PATH");

			// Either stored value may be null when nothing has been saved yet; both cases fall
			// back to defaults below.
			ErrorFolderSettingValue errorFolderSettingValue		= errorFolderSettings.GetErrorFolderSettings();
			RecycleBinValue recyclBinValue = recycleBinSettings.GetRecycleBinSettings();

			if(errorFolderSettingValue != null)
			{
				// A stored error folder is reused only if the directory still exists; otherwise
				// the default path is shown instead.
				if(	Directory.Exists(errorFolderSettingValue.ErrorFolderPath) )
					textBox_ErrorFolder.Text = errorFolderSettingValue.ErrorFolderPath;
				else
					textBox_ErrorFolder.Text = errorFolderPath;
			}
			else
			{
                textBox_ErrorFolder.Text = errorFolderPath;
            }

			if(recyclBinValue != null)
			{
				// Stored bin settings are used only when their folder exists; when it does not,
				// the bin text box is left as the designer set it and the options take defaults.
				if(	Directory.Exists(recyclBinValue.FolderPath))
				{
					textBox_BinFolder.Text = recyclBinValue.FolderPath;
					keepDeleted = recyclBinValue.KeepDeletedFile;
					enableCapacity = recyclBinValue.Capacity;
					capacitySize = recyclBinValue.CapacitySize;
				}
				else
				{
					// Defaults: keep deleted files, no capacity limit, capacity size 10.
					keepDeleted = true;
					enableCapacity = false;
					capacitySize = 10;
				}
			}
			else
			{
				keepDeleted = true;
				enableCapacity = false;
				capacitySize = 10;
			}

			// Publishes the initial paths so they are available before the user edits either box.
			errorSummary = textBox_ErrorFolder.Text;
			deleteSummary = textBox_BinFolder.Text;
		}

		private void ChangeNextButtonState(bool state)
		{
			// ParentForm is null before the page is placed on a form; in that case the Next button
			// is left as it is.
			SetUpWizardDlg2 wizard = (SetUpWizardDlg2)this.ParentForm;
			if(wizard != null)
				wizard.EnableNextButton(state);
		}

		// check required values to enable next button
		public void checkRequiredValues()
		{
			// there is no input value, yet. so disable next button
			if(textBox_ErrorFolder.Text == "")
				ChangeNextButtonState(false);
			else
				ChangeNextButtonState(true);
		}
		//---------------------------------------------------------------------
		// Event handlers
		//---------------------------------------------------------------------
		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{
                logger.Debug("DeleteAndErrorFolderSettings : button_Browse_Click() was called...");
                // Used for both folder dialogs: the current text, when present, becomes the
                // dialog's starting folder.
                FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
				folderBrowser.Description = OptionSettingsDlg.resmgr.GetString("IDS_SELECT_FOLDER");
				if(textBox_ErrorFolder.Text != "")
				{
					folderBrowser.SelectedPath = textBox_ErrorFolder.Text;
				}

				DialogResult result = folderBrowser.ShowDialog();
				if(result == DialogResult.OK)
				{
					// Setting Text raises TextChanged, which filters the text, updates the Next
					// button and refreshes errorSummary before the assignment that follows.
					textBox_ErrorFolder.Text = folderBrowser.SelectedPath.ToString();
					textBox_ErrorFolder.Select();
					errorSummary =  textBox_ErrorFolder.Text;
				}
			}
			catch(PathTooLongException ex)
			{
                logger.Error("DeleteAndErrorFolderSettings : button_Browse_Click() ex = " + ex.Message);
				// An over-long path is reported to the user; any other exception is only logged
				// and the text box is left as it was.
				MessageBox.Show(this, MainList.resmgr.GetString("exc_path_too_long"), this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception ex)
			{
                logger.Error("DeleteAndErrorFolderSettings : button_Browse_Click() ex.Message = :" + ex.Message);
			}
		}

		private void button_BrowseBin_Click_1(object sender, System.EventArgs e)
		{
			try
			{
                // Same flow as buttonBrowse_Click but for the deleted folder; TextChanged on this
                // box does not touch the Next button.
                logger.Debug("DeleteAndErrorFolderSettings : button_BrowseBin_Click() was called...");
                FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
				folderBrowser.Description = OptionSettingsDlg.resmgr.GetString("IDS_SELECT_FOLDER");
				if(textBox_BinFolder.Text != "")
				{
					folderBrowser.SelectedPath = textBox_BinFolder.Text;
				}

				DialogResult result = folderBrowser.ShowDialog();
				if(result == DialogResult.OK)
				{
					textBox_BinFolder.Text = folderBrowser.SelectedPath.ToString();
					textBox_BinFolder.Select();
					deleteSummary = textBox_BinFolder.Text;
				}
			}
			catch(PathTooLongException ex)
			{
                logger.Error("DeleteAndErrorFolderSettings : button_BrowseBin_Click() ex = " + ex.Message);
				MessageBox.Show(this, MainList.resmgr.GetString("exc_path_too_long"), this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception ex)
			{
                logger.Error("DeleteAndErrorFolderSettings : button_BrowseBin_Click() ex.Message = :" + ex.Message);
			}
		}

		// set initial data
		private void DeleteAndErrorFolderSettings_Load(object sender, System.EventArgs e)
		{
			SetInitialData();
            errorProvider1.RightToLeft = ParentForm.RightToLeftLayout;
		}

		private void textBox_ErrorFolder_TextChanged(object sender, System.EventArgs e)
		{
			// Runs before filtering, so the Next button state reflects the text as typed; any
			// removal below re-enters this handler and re-evaluates it.
			checkRequiredValues();
			// Each character of the text is tested on its own against this character class, and a
			// match is removed.
			Regex regex = new Regex("[\\x2A\\x3F\\x22\\x3C\\x3E\\x7C]+");
			// Assigning Text inside the loop raises TextChanged again, so a nested call re-scans
			// the shortened text; for example, typing a matching character between "a" and "b"
			// leaves "ab" with the caret at index 1.
			for(int i=0; i<((TextBox)sender).TextLength; i++)
			{
				if(regex.IsMatch(((TextBox)sender).Text[i].ToString()))
				{
					((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i,1);
					((TextBox)sender).SelectionStart = i;
				}
			}
			// Runs after any removals, so the static summary gets the filtered text.
			errorSummary =  textBox_ErrorFolder.Text;
		}

		private void textBox_ErrorFolder_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
                logger.Debug("DeleteAndErrorFolderSettings : textBox_ErrorFolder_Validating() was called...");
                // Only runs when the last checkErrorFolder found no problem, so a message from
                // that check stays visible.
                if(error == false)
				{
					if(textBox_ErrorFolder.Text.Length == 0)
					{
						// Empty text passes here; checkErrorFolder and the Next button handle the
						// empty case.
						e.Cancel = false;
						return;
					}
					Regex regex = new Regex("[*?\"<>|]");
					if(regex.IsMatch(((TextBox)sender).Text))
					{
						errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
						errorProvider1.SetError(labelSelectFolder, OptionSettingsDlg.resmgr.GetString("exc_enter_except_code"));
						// Cancel stays false on every branch, so this handler shows a message but
						// never keeps focus in the box.
						e.Cancel = false;
					}
					else
					{
						e.Cancel = false;
						errorProvider1.SetError(labelSelectFolder, null);
					}
				}
			}
			catch(Exception ex)
			{
                logger.Error("DeleteAndErrorFolderSettings : textBox_ErrorFolder_Validating() ex.Message = :" + ex.Message);
			}
		}

		private void textBox_BinFolder_TextChanged(object sender, System.EventArgs e)
		{
			// Same per-character filter as the error folder box; afterwards only deleteSummary is
			// updated, since the deleted folder is optional.
			Regex regex = new Regex("[\\x2A\\x3F\\x22\\x3C\\x3E\\x7C]+");
			for(int i=0; i<((TextBox)sender).TextLength; i++)
			{
				if(regex.IsMatch(((TextBox)sender).Text[i].ToString()))
				{
					((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i,1);
					((TextBox)sender).SelectionStart = i;
				}
			}
			deleteSummary = textBox_BinFolder.Text;
		}

		// set recycle bin values
		private bool setRecycleBin(RecycleBinValue recycleBinValue)
		{
			// With no stored settings a new value object is created, so the save below writes a
			// full record either way.
			if(recycleBinValue == null)
				recycleBinValue = new RecycleBinValue();
			recycleBinValue.FolderPath = textBox_BinFolder.Text;
			recycleBinValue.KeepDeletedFile = keepDeleted;
			recycleBinValue.Capacity = enableCapacity;
			recycleBinValue.CapacitySize = capacitySize;

			// Returns the store's success flag, which SavePreferences turns into a warning
			// message.
			return recycleBinSettings.SetRecycleBinSettings(recycleBinValue);
		}

		// error folder validation check
		private void checkErrorFolder()
		{
			// Reset first so each run reports only the current text; every failing check sets the
			// flag again.
			error = false;
			// required field
			if(textBox_ErrorFolder.Text.Equals(""))
				checkRequiredValues();
			else
			{
				// validation check
				if(Path.IsPathRooted(textBox_ErrorFolder.Text))
				{
					// check for accessible
					if(Directory.Exists(textBox_ErrorFolder.Text) == false)
					{
						errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
						errorProvider1.SetError(labelSelectFolder, OptionSettingsDlg.resmgr.GetString("exc_cannot_access_folder"));
						error = true;
					}
				}
				else
				{
					errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
					errorProvider1.SetError(labelSelectFolder, OptionSettingsDlg.resmgr.GetString("IDS_Input_value"));
					error = true;
				}
			}

			// A path counts as a network path when IsMapFolder reports it or it starts with a UNC
			// "\\" prefix.
			SendFileController m_SendFileController = new SendFileController();
			//Check the Folder Path is Network Path
			if(m_SendFileController.IsMapFolder(textBox_ErrorFolder.Text) || textBox_ErrorFolder.Text.StartsWith(@"\\"))
			{
				errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
				errorProvider1.SetError(labelSelectFolder, OptionSettingsDlg.resmgr.GetString("exc_enter_network_address"));
				error = true;
			}

			// monitoring folder
			MonitoringFolderSettings mfs = new MonitoringFolderSettings();
			// A null list means no monitoring folders to compare against; comparisons are
			// case-insensitive through ToUpper.
			List<MonitoringFolderValue> mfvlist = mfs.GetMonitoringFolderList();
			if(mfvlist != null)
			{
				foreach(MonitoringFolderValue mfv in mfvlist)
				{
					// This check also fails when the deleted folder matches a monitoring folder,
					// and reports it on the error folder's label.
					if((mfv.FolderPath.ToUpper() == textBox_ErrorFolder.Text.ToUpper() && textBox_ErrorFolder.Text != "")
						|| ((mfv.FolderPath.ToUpper() == textBox_BinFolder.Text.ToUpper()) &&  textBox_BinFolder.Text != ""))
					{
						errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
						errorProvider1.SetError(labelSelectFolder, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
						error = true;
					}
				}
			}
			// error path must not be the receiving folder path
			if(textBox_ErrorFolder.Text.ToUpper().Equals(ReceivingFolderWizardPage.summary.ToUpper()))
			{
				// ReceivingFolderWizardPage.summary is a static path set by another page; it must
				// be non-null here or ToUpper throws and is not caught.
				errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
				errorProvider1.SetError(labelSelectFolder, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
				error = true;
			}
			// output folder
			SELLELOR.Data.EnvironmentData.DistributionSettings ds = new SELLELOR.Data.EnvironmentData.DistributionSettings();
			List<DistributionSettingsValue> dsvlist = new List<DistributionSettingsValue>();
			// Stored distribution settings are checked here; paths the user picked earlier in the
			// wizard are checked in the next loop.
			dsvlist = ds.GetDistributionSettingsList();
			if(dsvlist != null)
			{
                foreach(DistributionSettingsValue dsv in dsvlist)
				{
					foreach(DistributionSettingsValue.OutputCondition dsov in dsv.OutputConditionList)
					{
						if(dsov.sDestination.ToUpper() == textBox_ErrorFolder.Text.ToUpper() && textBox_ErrorFolder.Text != "")
						{
							errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
							errorProvider1.SetError(labelSelectFolder, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
							error = true;
						}
					}
				}
			}
			// error path must not be an output path
			foreach(String output in DistributionFolderWizardPage.summary)
			{
				// DistributionFolderWizardPage.summary holds output paths chosen on an earlier
				// page; matching any of them marks the error folder as a duplicate.
				if(textBox_ErrorFolder.Text.ToUpper().Equals(output.ToUpper()))
				{
					errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
					errorProvider1.SetError(labelSelectFolder, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
					error = true;
				}
			}
		}

		// deleted folder validation check
		private void checkDeletedFolder()
		{
			// Mirrors checkErrorFolder for the deleted folder, reporting on selectFolderLabel2,
			// except that empty text only skips the rooted and existence checks.
			deletedFolderError = false;

			// Both boxes must be non-empty for equality to count; two empty boxes are not a
			// duplicate.
			if((textBox_ErrorFolder.Text.ToUpper() == textBox_BinFolder.Text.ToUpper()) && textBox_ErrorFolder.Text != "" && textBox_BinFolder.Text != "")
			{
				errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
				errorProvider1.SetError(selectFolderLabel2, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
				deletedFolderError = true;
			}

			// validation check, skipped for empty text
			if(!textBox_BinFolder.Text.Equals(""))
			{
				// Non-rooted text such as "folder\sub" is rejected with an input-value message
				// before existence is checked.
				if(Path.IsPathRooted(textBox_BinFolder.Text))
				{
					// check for accessible
					if(Directory.Exists(textBox_BinFolder.Text) == false)
					{
						errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
						errorProvider1.SetError(selectFolderLabel2, OptionSettingsDlg.resmgr.GetString("exc_cannot_access_folder"));
						deletedFolderError = true;
					}
				}
				else
				{
					errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
					errorProvider1.SetError(selectFolderLabel2, OptionSettingsDlg.resmgr.GetString("IDS_Input_value"));
					deletedFolderError = true;
				}
			}

			SendFileController m_SendFileController = new SendFileController();
			//Check the Folder Path is Network Path
			if(m_SendFileController.IsMapFolder(textBox_BinFolder.Text) || textBox_BinFolder.Text.StartsWith(@"\\"))
			{
				// Network paths are rejected for the deleted folder just as for the error folder.
				errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
				errorProvider1.SetError(selectFolderLabel2, OptionSettingsDlg.resmgr.GetString("exc_enter_network_address"));
				deletedFolderError = true;
			}

			// monitoring folder
			MonitoringFolderSettings mfs = new MonitoringFolderSettings();
			List<MonitoringFolderValue> mfvlist = mfs.GetMonitoringFolderList();
			if(mfvlist != null)
			{
				foreach(MonitoringFolderValue mfv in mfvlist)
				{
					// Unlike checkErrorFolder, only the deleted folder is compared with monitoring
					// folders here.
					if(mfv.FolderPath.ToUpper() == textBox_BinFolder.Text.ToUpper() && textBox_BinFolder.Text != "")
					{
						errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
						errorProvider1.SetError(selectFolderLabel2, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
						deletedFolderError = true;
					}
				}
			}
			// deleted path must not be the receiving folder
			if(textBox_BinFolder.Text.ToUpper().Equals(ReceivingFolderWizardPage.summary.ToUpper()))
			{
				// As in checkErrorFolder, summary must be non-null for ToUpper to succeed.
				errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
				errorProvider1.SetError(selectFolderLabel2, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
				deletedFolderError = true;
			}
			// output folder
			SELLELOR.Data.EnvironmentData.DistributionSettings ds = new SELLELOR.Data.EnvironmentData.DistributionSettings();
			List<DistributionSettingsValue> dsvlist = new List<DistributionSettingsValue>();
			dsvlist = ds.GetDistributionSettingsList();
			if(dsvlist != null)
			{
                foreach(DistributionSettingsValue dsv in dsvlist)
				{
					foreach(DistributionSettingsValue.OutputCondition dsov in dsv.OutputConditionList)
					{
						if(dsov.sDestination.ToUpper() == textBox_BinFolder.Text.ToUpper() && textBox_BinFolder.Text != "")
						{
							errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
							errorProvider1.SetError(selectFolderLabel2, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
							deletedFolderError = true;
						}
					}
				}
			}
			// deleted path must not be an output folder
			foreach(String output in DistributionFolderWizardPage.summary)
			{
				// Output paths from the earlier wizard page must not be used as the deleted
				// folder.
				if(textBox_BinFolder.Text.ToUpper().Equals(output.ToUpper()))
				{
					errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
					errorProvider1.SetError(selectFolderLabel2, OptionSettingsDlg.resmgr.GetString("IDS_PathDuplication"));
					deletedFolderError = true;
				}
			}
		}

		private void setNextAccess()
		{
			// Only clears messages for fields whose checks passed; failing fields keep the message
			// set during the checks.
			if(deletedFolderError == false)
				errorProvider1.SetError(this.selectFolderLabel2, "");
			if(error == false)
				errorProvider1.SetError(labelSelectFolder, "");
		}

		// check folders against the other configured folders
		public bool checkOtherFolder()
		{
			// Order matters: both checks must set their flags before setNextAccess reads them.
			checkErrorFolder();
			checkDeletedFolder();
			setNextAccess();
			// Returns true when either folder has a problem, false when both are acceptable.
			if(deletedFolderError || error)
				return true;
			else
				return false;
		}

		// save user preferences
		public void SavePreferences()
		{
			try
			{
                // Expects checkOtherFolder to have run, since it clears the error label's message
                // that is tested below.
                logger.Debug("DeleteAndErrorFolderSettings : SavePreferences() was called...");

                OptionSettingsValue optionSettingsValue = optionSettings.GetOptionSettings();
				ErrorFolderSettingValue errorFolderSettingValue = errorFolderSettings.GetErrorFolderSettings();
				RecycleBinValue recyclBinValue					= recycleBinSettings.GetRecycleBinSettings();

				// Any non-empty message on the error label stops saving without a dialog; the
				// message stays as the user's feedback.
				string errorText = this.errorProvider1.GetError(labelSelectFolder);
				if(errorText == null || errorText.Length != 0)
				{
					return;
				}

				// Re-checks duplicates against current stored settings and warns with a dialog,
				// returning before anything is written.
				MonitoringFolderSettings mfs = new MonitoringFolderSettings();
				List<MonitoringFolderValue> mfvlist = mfs.GetMonitoringFolderList();
				if(mfvlist != null)
				{
					foreach(MonitoringFolderValue mfv in mfvlist)
					{
						if((mfv.FolderPath.ToUpper() == textBox_ErrorFolder.Text.ToUpper() && textBox_ErrorFolder.Text != "")
							|| ((mfv.FolderPath.ToUpper() == textBox_BinFolder.Text.ToUpper()) &&  textBox_BinFolder.Text != ""))
						{
							MessageBox.Show(this, resmgr.GetString("IDS_PathDuplication"), MainList.resmgr.GetString("IDS_OTHER_FOLDERS_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
				}

				// output folder
				SELLELOR.Data.EnvironmentData.DistributionSettings ds = new SELLELOR.Data.EnvironmentData.DistributionSettings();
				List<DistributionSettingsValue> dsvlist = new List<DistributionSettingsValue>();
				// Either folder matching any stored distribution destination stops the save.
				dsvlist = ds.GetDistributionSettingsList();
				if(dsvlist != null)
				{
					foreach(DistributionSettingsValue dsv in dsvlist)
					{
						foreach(DistributionSettingsValue.OutputCondition dsov in dsv.OutputConditionList)
						{
							if((dsov.sDestination.ToUpper() == textBox_ErrorFolder.Text.ToUpper() && textBox_ErrorFolder.Text != "")
								|| ((dsov.sDestination.ToUpper() == textBox_BinFolder.Text.ToUpper()) &&  textBox_BinFolder.Text != ""))
							{
								MessageBox.Show(this, resmgr.GetString("IDS_PathDuplication"), MainList.resmgr.GetString("IDS_OTHER_FOLDERS_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}
					}
				}
				// validation check
				if(textBox_ErrorFolder.Text.ToUpper() == textBox_BinFolder.Text.ToUpper() && textBox_ErrorFolder.Text != "" && textBox_BinFolder.Text != "")
				{
					// Equal error and deleted folders are rejected here too, in case the checks
					// were not rerun after editing.
					MessageBox.Show(this, resmgr.GetString("IDS_PathDuplication"), MainList.resmgr.GetString("IDS_OTHER_FOLDERS_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// validation check - network path check
				SendFileController m_SendFileController = new SendFileController();
				// Both network checks run before returning, so each label gets its own message or
				// is cleared in one pass.
				bool checkFlag = false;
				if(m_SendFileController.IsMapFolder(textBox_BinFolder.Text) || textBox_BinFolder.Text.StartsWith(@"\\"))
				{
					errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
					errorProvider1.SetError(selectFolderLabel2, resmgr.GetString("exc_enter_network_address"));
					checkFlag = true;
				}else
				{
					// Clearing the message for a path that passes lets a later call get past the
					// early return on the error label's message.
					errorProvider1.SetError(selectFolderLabel2, null);
				}

				if(m_SendFileController.IsMapFolder(textBox_ErrorFolder.Text) || textBox_ErrorFolder.Text.StartsWith(@"\\"))
				{
					errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
					errorProvider1.SetError(labelSelectFolder, resmgr.GetString("exc_enter_network_address"));
					checkFlag = true;
				}else
				{
					errorProvider1.SetError(labelSelectFolder, null);
				}

				// Nothing is stored while either folder is a network path.
				if(checkFlag)
					return;

				// A missing stored value is replaced by a new one carrying only the chosen path.
				if(errorFolderSettingValue == null)
					errorFolderSettingValue = new ErrorFolderSettingValue();
				errorFolderSettingValue.ErrorFolderPath = textBox_ErrorFolder.Text;
				
				// The error folder is saved before the recycle bin, so if the bin save fails the
				// new error folder is already stored.
				if(errorFolderSettings.SetErrorFolderSettings(errorFolderSettingValue) == false)
				{
					MessageBox.Show(this, resmgr.GetString("exc_cannot_access_data"), MainList.resmgr.GetString("IDS_OTHER_FOLDERS_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				
				// save recycle bin
				if(setRecycleBin(recyclBinValue) == false)
				{
					// A failed recycle bin save shows the same warning as a failed error folder
					// save.
					MessageBox.Show(this, resmgr.GetString("exc_cannot_access_data"), MainList.resmgr.GetString("IDS_OTHER_FOLDERS_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			catch(Exception ex)
			{
                // Any exception while reading or saving settings is logged and reported with a
                // generic data-access warning.
                logger.Error("DeleteAndErrorFolderSettings : SavePreferences() ex.Message = :" + ex.Message);
				MessageBox.Show(this, OptionSettingsDlg.resmgr.GetString("exc_cannot_access_data"), MainList.resmgr.GetString("IDS_OTHER_FOLDERS_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		protected SetUpWizardDlg2 GetWizard()
		{
			// The cast throws if the parent form is a different type; a page not yet on a form
			// returns null.
			SetUpWizardDlg2 wizard = (SetUpWizardDlg2)this.ParentForm;
            return wizard;
		}
		
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteAndErrorFolderSettings));
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelError = new System.Windows.Forms.Label();
            this.labelSelectFolder = new System.Windows.Forms.Label();
            this.textBox_ErrorFolder = new System.Windows.Forms.TextBox();
            this.selectFolderLabel2 = new System.Windows.Forms.Label();
            this.button_BrowseBin = new System.Windows.Forms.Button();
            this.textBox_BinFolder = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelError
            // 
            resources.ApplyResources(this.labelError, "labelError");
            this.labelError.Name = "labelError";
            // 
            // labelSelectFolder
            // 
            resources.ApplyResources(this.labelSelectFolder, "labelSelectFolder");
            this.labelSelectFolder.Name = "labelSelectFolder";
            // 
            // textBox_ErrorFolder
            // 
            resources.ApplyResources(this.textBox_ErrorFolder, "textBox_ErrorFolder");
            this.textBox_ErrorFolder.Name = "textBox_ErrorFolder";
            this.textBox_ErrorFolder.TextChanged += new System.EventHandler(this.textBox_ErrorFolder_TextChanged);
            this.textBox_ErrorFolder.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_ErrorFolder_Validating);
            // 
            // selectFolderLabel2
            // 
            resources.ApplyResources(this.selectFolderLabel2, "selectFolderLabel2");
            this.selectFolderLabel2.Name = "selectFolderLabel2";
            // 
            // button_BrowseBin
            // 
            resources.ApplyResources(this.button_BrowseBin, "button_BrowseBin");
            this.button_BrowseBin.Name = "button_BrowseBin";
            this.button_BrowseBin.UseVisualStyleBackColor = true;
            this.button_BrowseBin.Click += new System.EventHandler(this.button_BrowseBin_Click_1);
            // 
            // textBox_BinFolder
            // 
            resources.ApplyResources(this.textBox_BinFolder, "textBox_BinFolder");
            this.textBox_BinFolder.Name = "textBox_BinFolder";
            this.textBox_BinFolder.TextChanged += new System.EventHandler(this.textBox_BinFolder_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkRate = 0;
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // DeleteAndErrorFolderSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.selectFolderLabel2);
            this.Controls.Add(this.button_BrowseBin);
            this.Controls.Add(this.textBox_BinFolder);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.labelSelectFolder);
            this.Controls.Add(this.textBox_ErrorFolder);
            this.Name = "DeleteAndErrorFolderSettings";
            this.Load += new System.EventHandler(this.DeleteAndErrorFolderSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
