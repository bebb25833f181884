/*
 * Shows a form that asks for one text value, either to add a new entry or to edit an existing one,
 * and refuses a value that is already in the caller's list. The caller sets DialogTitle,
 * DialogLabel, Mode, InputValue and the list before the form loads. Load then copies the title and
 * label onto the controls and widens the form when the title is long. The OK handler checks for
 * duplicates: on finding one it shows an error beside the label and keeps the form open. Otherwise
 * it closes with OK and records in ValueChanged whether an edit changed the value. The help button
 * and F1 both open a help topic chosen by matching the title text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SELLELOR.Applications.DistributionSettings.GUI;
using SELLELOR.Applications.MonitoringFolder.GUI;
using SELLELOR.Applications.FrontPanelTemplate.GUI;

namespace SELLELOR.Applications.MainDialog.Application
{
	public partial class InputDlg : System.Windows.Forms.Form
	{
        #region Definitions

        /// <summary>
        /// Chooses which duplicate check buttonOk_Click applies; Mode is ADD_OPERATION, the first
        /// member, when it is never set.
        /// </summary>
        public enum mode { ADD_OPERATION, EDIT_OPERATION };

        #endregion

        protected static log4net.ILog logger = log4net.LogManager.GetLogger("SELLELOR.log");

        protected string dialogTitle = "";
        protected string dialogLabel = "";
        /// <summary>
        /// Existing values the input is checked against. The second constructor and InputValuesList
        /// store the caller's list itself, not a copy, so entries the caller adds later also take
        /// part in the check.
        /// </summary>
        private List<string> listInputValues = new List<string>();
        /// <summary>
        /// Value given through InputValue; in edit mode, text equal to it is not treated as a
        /// duplicate of itself.
        /// </summary>
        private string originalValue = "";
        // the parent of the help window, one for all the times help is opened
        private Form helpForm = new Form();

        public InputDlg()
        {
            InitializeComponent();

            // Replaces the provider created by the designer. The new one is added to components,
            // so Dispose frees it. ContainerControl and RightToLeft must be set again on the new
            // instance.
            errorProvider1 = new CustomErrorProvider(components);
            components.Add(helpForm);
            errorProvider1.ContainerControl = this;
            errorProvider1.RightToLeft = RightToLeftLayout;

            // Runs last so that overrides see every control and the replaced error provider. As a
            // virtual call from a constructor, it runs before any derived constructor body.
            attachedHandlers();
        }

        public InputDlg(List<string> inputValues)
        {
            this.listInputValues = inputValues;

            InitializeComponent();

            errorProvider1 = new CustomErrorProvider(components);
            components.Add(helpForm);
            errorProvider1.ContainerControl = this;
            errorProvider1.RightToLeft = RightToLeftLayout;

            attachedHandlers();
        }

        /// <summary>
        /// The title must be set before Resize_Dialog, which measures this.Text. DialogTitle and
        /// DialogLabel changed after the form has loaded are not shown.
        /// </summary>
        private void InputDlg_Load(object sender, EventArgs e)
        {
            errorProvider1.SetError(labelDialog, "");
            this.Text = dialogTitle;
            labelDialog.Text = this.dialogLabel;
            
            Resize_Dialog();
        }

        public mode Mode { 
            set;
            get;
        }

        /// <summary>
        /// Written only by buttonOk_Click. It is true when an edit changed the value to one not in
        /// the list, and false when OK closes in add mode or with an unchanged edit; a rejected
        /// duplicate leaves it as it was.
        /// </summary>
        public bool ValueChanged { 
            set; 
            get;
        }

        public List<string> InputValuesList {
            set { listInputValues = value; }
            get { return listInputValues; }
        }

        /// <summary>
        /// Setting the text can raise TextChanged, which enables or disables buttonOk; the value is
        /// also kept as originalValue for the edit check.
        /// </summary>
        public string InputValue {
            set { 
                this.textBoxValue.Text = value;
                this.originalValue = value;
            }
            get { return textBoxValue.Text; }
        }

        public string DialogTitle {
            get { return dialogTitle; }
            set { dialogTitle = value; }
        }

        public string DialogLabel {
            get { return dialogLabel; }
            set { dialogLabel = value; }
        }

        #region Event handler
        
        protected void textBoxValue_TextChanged(object sender, EventArgs e)
        {
            // The text is trimmed only for this test, so text of only spaces, such as "   ",
            // disables OK, while the value read through InputValue keeps its spaces.
            buttonOk.Enabled = !textBoxValue.Text.Trim().Equals(string.Empty);
        }


        private void buttonOk_Click(object sender, EventArgs e)
        {
            Boolean isDupplicateData = false;

            // Example: editing "abc" and pressing OK without changes skips the list check and
            // closes with ValueChanged false. Changing it to "abd" when "abd" is in the list marks
            // a duplicate. Contains compares exactly, so "ABD" or " abd" would pass.
            if (Mode == mode.EDIT_OPERATION && !originalValue.Equals(textBoxValue.Text))
            {
                if (listInputValues.Contains(textBoxValue.Text))
                    isDupplicateData = true;
                else
                    ValueChanged = true;
            }
            else
            {
                ValueChanged = false;
            }
            // In add mode every value is checked against the list, with the same exact comparison.
            if (Mode == mode.ADD_OPERATION)
            {
                if (listInputValues.Contains(textBoxValue.Text))
                    isDupplicateData = true;
            }


            if (isDupplicateData)
            {
                // The blink rate keeps its default: Mono's provider times the icon with it even
                // when the icon never blinks, and refuses a rate of 0.
                this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                this.errorProvider1.SetError(labelDialog, DistributionSettingsDlg.resmgr.GetString("exc_list_ovewrite"));
                // None keeps the dialog open; buttonOk has no DialogResult of its own, which
                // under Mono would close the dialog before this handler runs.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.errorProvider1.SetError(labelDialog, "");
                this.DialogResult = DialogResult.OK;
            }

        }

        #endregion

        #region Methode
        /// <summary>
        /// Empty hook that derived dialogs override to attach their own handlers, for example to
        /// the protected textBoxValue and buttonOk.
        /// </summary>
        public virtual void attachedHandlers()
        {
        }

        private void InputDlg_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelled, so the form does not enter help mode and show help again on the next click.
            e.Cancel = true;
            this.showHELP();
        }

        /// <summary>
        /// Chooses the topic by comparing DialogTitle with titles loaded from the resources of
        /// three other dialogs. A title that matches none shows no help, and any exception,
        /// including one from a null DialogTitle, is swallowed.
        /// </summary>
        private void showHELP()
        {
            try
            {
                String strHelp = System.AppDomain.CurrentDomain.BaseDirectory + DistributionSettingsDlg.resmgr.GetString("help_path");

                if (DialogTitle.Equals(MonitoringFolderDlg.resmgr.GetString("ADD_FILETYPE_TITLE")))
                    Help.ShowHelp(helpForm, strHelp, HelpNavigator.Topic, "107845.html");
                else if (DialogTitle.Equals(MonitoringFolderDlg.resmgr.GetString("EDIT_FILETYPE_TITLE")))
                    Help.ShowHelp(helpForm, strHelp, HelpNavigator.Topic, "107874.html");
                else if (DialogTitle.Equals(DistributionSettingsDlg.resmgr.GetString("IDS_ADD_VALUE"))
                    || DialogTitle.Equals(DistributionSettingsDlg.resmgr.GetString("IDS_EDIT_VALUE")))
                    Help.ShowHelp(helpForm, strHelp, HelpNavigator.Topic, "107990.html");
                else if (DialogTitle.Equals(FrontPanelTemplateDlg.resmgr.GetString("IDS_ADD_ITEM_TITLE"))
                    || DialogTitle.Equals(FrontPanelTemplateDlg.resmgr.GetString("IDS_EDIT_ITEM_TITLE")))
                    Help.ShowHelp(helpForm, strHelp, HelpNavigator.Topic, "108222.html");
                else if (DialogTitle.Equals(DistributionSettingsDlg.resmgr.GetString("IDS_ADD_FILENAME"))
                    || DialogTitle.Equals(DistributionSettingsDlg.resmgr.GetString("IDS_EDIT_FILENAME")))
                    Help.ShowHelp(helpForm, strHelp, HelpNavigator.Topic, "107990.html");
            }
            catch (Exception )
            {
            }
        }

        private void InputDlg_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.showHELP();
        }
        #endregion

        #region UI Functions
        /// <summary>
        /// Input Dialog UI Auto-Resize
        /// </summary>
        private void Resize_Dialog()
        {
            SizeF stringSize;

            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                stringSize = g.MeasureString(this.Text, SystemFonts.DefaultFont);
            }

            // Example: with a client width of 300 and a title 180 pixels wide, 150 < 180, so the
            // form becomes 380 wide and the text box 350. OK moves to x 204 and Cancel to x 285;
            // the height and vertical positions stay the same.
            if (this.ClientSize.Width - 150 < stringSize.Width)
            {
                this.Width = ((int)stringSize.Width) + 200;
                label5.Width = this.Width;
                textBoxValue.Width = this.Width - 30;
                buttonOk.Location = new Point(this.Width - 176, buttonOk.Location.Y);
                buttonCancel.Location = new Point(this.Width - 95, buttonCancel.Location.Y);
            }
        }
        #endregion
	}
}
