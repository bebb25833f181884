/*
 * Wizard page that edits the discovery communication settings: the SNMP timeout and retries, v1/v2
 * community strings or a v3 user with authentication and privacy, the login for the device user
 * list, SSL, and whether local or device user settings are used. When the page becomes visible,
 * its handler loads most of these from the wizard's shared Parameters object into the controls.
 * FillParameters writes all of them back on Next and on Back. Next then checks the v3 passwords
 * and the list login name, and returns -1 after any failed check and -2 otherwise. CheckedChanged
 * handlers enable only the controls that the chosen version and check boxes use, and TextChanged
 * handlers strip or trim input as it is typed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using SELLELOR.Applications.MainDialog.GUI;

namespace SELLELOR.Applications.MainDialog.Application.Discovery
{
    /// <summary>
    /// Discovery設定画面を表示するWizardPageです。
    /// </summary>
    public class CommunicationSettingsPage : WizardPage
    {
        /// <summary>
        /// Retry count; the designer limits it to 0 through 5, and it is copied as is into
        /// Parameters.SnmpRetries.
        /// </summary>
        private NumericUpDown numericUpDownRetries;
        /// <summary>
        /// Timeout in whole seconds, limited to 3 through 120; Parameters stores it in
        /// milliseconds, so the value is scaled by 1000 on the way out and divided by 1000 on the
        /// way in.
        /// </summary>
        private NumericUpDown numericUpDownTimeout;
        private Label labelRetries;
        private Label labelTimeout;
        private RadioButton radioButtonSnmpV1;
        /// <summary>
        /// Community text boxes are enabled only while the v1 radio button is checked, and their
        /// TextChanged handlers drop characters outside the printable ASCII range.
        /// </summary>
        private TextBox textBoxWriteCommunity;
        private TextBox textBoxReadCommunity;
        private Label labelWriteCommunity;
        private Label labelReadCommunity;
        private RadioButton radioButtonSnmpV3;
        private TextBox textBoxPassword;
        private TextBox textBoxUsername;
        private  Label labelPassword;
        private  Label labelUsername;
        private  CheckBox checkBoxAuthentication;
        private  ComboBox comboBoxEncryptionType;
        private  ComboBox comboBoxAuthMethod;
        private  CheckBox checkBoxEncryption;
        private  Label labelEncryptionType;
        private  Label labelAuthMethod;
        /// <summary>
        /// Password for the device user list; it is masked and copied unchecked into
        /// Parameters.UserListPassword.
        /// </summary>
        private  TextBox textBoxListPassword;
        /// <summary>
        /// Login name for the device user list; typing is capped at 385 Shift-JIS bytes and Next
        /// checks it against a pattern.
        /// </summary>
        private  TextBox textBoxListUsername;
        private  Label labelListPassword;
        private  Label labelListUsername;
        private  Label labelUserlist;
        /// <summary>
        /// Bordered panel that holds every input control; clicking its blank area moves focus to
        /// the panel itself.
        /// </summary>
        private Panel panelCenter;
        private Panel panelTop;
        /// <summary>
        /// Header labels; the caption text comes from the resource manager in LoadString and the
        /// description is cleared there.
        /// </summary>
        protected Label labelTopDescription;
        protected Label labelTopCaption;

        /// <summary>
        /// Holds the two authentication-mode radio buttons; the local option starts checked and its
        /// state becomes Parameters.UseLocalSettings.
        /// </summary>
        private GroupBox groupBox_AuthenticateModeSwitch;
        private RadioButton radioButton_UserSettingOnTheDevice;
        private RadioButton radioButton_UserLocalAuthentication;
        /// <summary>
        /// Copied into Parameters.IsUseSSL by FillParameters; the page never loads it back from
        /// Parameters.
        /// </summary>
        private CheckBox checkBox_SSL;
        private Label label5;
        private Label labelPrivacyPasswd;
        /// <summary>
        /// Privacy password, enabled only when v3, authentication and encryption are all checked,
        /// and validated on Next under the same condition.
        /// </summary>
        private TextBox textBoxPrivacyPasswd;

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// デフォルトのコンストラクタです。
        /// </summary>
        public CommunicationSettingsPage()
        {
            // この呼び出しはデザイナーで必要です。
            this.InitializeComponent();

            // Runs after InitializeComponent because the labels must already exist, and it
            // replaces the texts that ApplyResources assigned there.
            this.LoadString();
        }

        /// <summary>
        /// 文字列のローカライズを行います。
        /// </summary>
        private void LoadString()
        {
            // Every text comes from the shared resource manager on MainList, so a missing key
            // shows whatever GetString returns for it.
            this.labelTopCaption.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATOIN_SETTINGS"); // PRQA S 3208
            this.labelTopDescription.Text = ""; // PRQA S 3208
            this.labelTimeout.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_TIMEOUT"); // PRQA S 3208
            this.labelRetries.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_RETRIES"); // PRQA S 3208
            this.radioButtonSnmpV1.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_USE_V1"); // PRQA S 3208
            this.radioButtonSnmpV3.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_USE_V3"); // PRQA S 3208
            this.labelReadCommunity.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_READ_COMMUNITY"); // PRQA S 3208
            this.labelWriteCommunity.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_WRITE_COMMUNITY"); // PRQA S 3208
            this.labelUserlist.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_USER_LIST"); // PRQA S 3208
            this.labelListUsername.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_USER_LOGIN_NAME"); // PRQA S 3208
            // The list password, v3 password and privacy password labels share one resource key,
            // so they always show the same text.
            this.labelListPassword.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_PASSWORD"); // PRQA S 3208
            this.labelUsername.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_USER_NAME"); // PRQA S 3208
            this.labelPassword.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_PASSWORD"); // PRQA S 3208
            this.labelAuthMethod.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_HASH"); // PRQA S 3208
            this.labelEncryptionType.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_ENCRYPTION"); // PRQA S 3208
            this.checkBoxAuthentication.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_AUTHENTICATION"); // PRQA S 3208
            this.checkBoxEncryption.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_PRIVACY"); // PRQA S 3208
            this.labelPrivacyPasswd.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_PASSWORD"); // PRQA S 3208
        }

        /// <summary>
        /// Parameterにデータを埋めます。
        /// </summary>
        private void FillParameters()
        {
            // With no Parameters object nothing is written, and the page's inputs stay only in the
            // controls.
            if (this.Parameters != null)
            {
                // Converts seconds to milliseconds, so the spinner range 3 to 120 becomes 3000 to
                // 120000.
                this.Parameters.SnmpTimeout = 1000 * (int)numericUpDownTimeout.Value;
                this.Parameters.SnmpRetries = (int)numericUpDownRetries.Value;

                // 機器との通信設定
                // ユーザー一覧
                this.Parameters.UserListLogin = textBoxListUsername.Text;

                //パスワード  
                this.Parameters.UserListPassword = textBoxListPassword.Text;

                // Set authenticate mode
                if (this.radioButton_UserLocalAuthentication.Checked)
                {
                    // The device option is the only other button in the group, so an unchecked
                    // local option means device settings.
                    this.Parameters.UseLocalSettings = true;  // Using user setting on MainDialog
                }
                else
                {
                    this.Parameters.UseLocalSettings = false; // Using user setting on the device 
                }

                // SSL実施
                this.Parameters.IsUseSSL = this.checkBox_SSL.Checked;

                // SNMPバージョン
                this.Parameters.SnmpVersion = radioButtonSnmpV3.Checked
                                                  ? SnmpProtocolVersion.SnmpV3
                                                  : SnmpProtocolVersion.SnmpV1V2;

                // v1
                this.Parameters.ReadCommunity = textBoxReadCommunity.Text;
                // Community strings and the v3 fields below are written whatever version is
                // selected, so switching versions keeps the entries made for the other one.
                this.Parameters.WriteCommunity = textBoxWriteCommunity.Text;

                // v3
                // 認証名
                this.Parameters.UserName = textBoxUsername.Text;

                // 認証
                this.Parameters.AuthenticationEnabled = checkBoxAuthentication.Checked;
                // Both passwords are copied untrimmed; the length checks on Next read these copies
                // rather than the text boxes.
                this.Parameters.Password = textBoxPassword.Text;
                this.Parameters.PrivacyPassword = textBoxPrivacyPasswd.Text;

                // プライバシー
                this.Parameters.EncryptionEnabled = checkBoxEncryption.Checked;

                // ハッシュタイプ
                switch (comboBoxAuthMethod.SelectedItem.ToString())
                {
                    // The combo items come from resource strings, so these labels must match the
                    // item texts exactly; an item that matches no label leaves
                    // AuthenticationMethod at its previous value.
                    case "MD5":
                        Parameters.AuthenticationMethod = AuthenticationType.MD5;
                        break;
                    case "SHA-1":
                        Parameters.AuthenticationMethod = AuthenticationType.SHA1;
                        break;
                    case "SHA-224":
                        Parameters.AuthenticationMethod = AuthenticationType.SHA224;
                        break;
                    case "SHA-256":
                        Parameters.AuthenticationMethod = AuthenticationType.SHA256;
                        break;
                    case "SHA-384":
                        Parameters.AuthenticationMethod = AuthenticationType.SHA384;
                        break;
                    case "SHA-512":
                        Parameters.AuthenticationMethod = AuthenticationType.SHA512;
                        break;
                }

                // 暗号化タイプ
                this.Parameters.EncryptionMode =
                    comboBoxEncryptionType.SelectedItem.ToString() == "AES"
                        ? EncryptionType.AES128
                        : EncryptionType.DES;
            }
        }

        /// <summary>
        /// Wizard_Next
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private int CommunicationSettingsControl_WizardNext(object sender, WizardPageEventArgs e)
        {
            // Stays -2 when every check passes; any failed check sets -1, and the value is
            // returned to whoever raised WizardNext.
            int nextPageIndex = -2; //PRQA S 1040
            // Parameters is filled before validation, so entries are kept even when a check fails,
            // and the password length checks below depend on the copies made here.
            this.FillParameters();

            bool bStatus = true;

            // PRQA S 3457 2
            if (this.radioButtonSnmpV3.Checked
                && this.checkBoxAuthentication.Checked)
            {
                // Trim makes a password of only spaces count as empty. The length check below uses
                // the untrimmed value, so "   " (three spaces) raises this warning and then, with
                // length 3 under 8, the length warning as well.
                if (this.textBoxPassword.Text.Trim().Equals(""))
                {
                    // Focus moves before the dialog so the offending box is active when it closes;
                    // later failures take the focus over.
                    this.textBoxPassword.Focus();
                    MessageBox.Show(this, SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("VALUE_CANNOTBE_EMPTY"),
                                    this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    bStatus = false;
                    nextPageIndex = -1; //PRQA S 1040
                }

                // PRQA S 3457 1
                if ((this.Parameters.Password.Length > 0) && ((this.Parameters.Password.Length < 8) || (this.Parameters.Password.Length > 32)))
                {
                    this.textBoxPassword.Focus();
                    MessageBox.Show(this, SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_PASSWORD_ERROR"),
                                    this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    bStatus = false;
                    nextPageIndex = -1; //PRQA S 1040
                }
            }
            // PRQA S 3457 2
            if (this.radioButtonSnmpV3.Checked
                && this.checkBoxAuthentication.Checked
                && this.checkBoxEncryption.Checked)
            {
                // Privacy checks apply only when v3, authentication and encryption are all
                // checked, the same condition under which the privacy controls are enabled.
                if (this.textBoxPrivacyPasswd.Text.Trim().Equals(""))
                {
                    this.textBoxPrivacyPasswd.Focus();
                    MessageBox.Show(this, SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("VALUE_CANNOTBE_EMPTY"),
                                    this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    bStatus = false;
                    nextPageIndex = -1; //PRQA S 1040
                }

                // PRQA S 3457 1
                if ((this.Parameters.PrivacyPassword.Length > 0) && ((this.Parameters.PrivacyPassword.Length < 8) || (this.Parameters.PrivacyPassword.Length > 32)))
                {
                    this.textBoxPrivacyPasswd.Focus();
                    MessageBox.Show(this, SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_PASSWORD_ERROR"),
                                    this.Parent.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    bStatus = false;
                    nextPageIndex = -1; //PRQA S 1040
                }
            }

            // The part before an optional @ allows 0 to 64 characters of any kind except NUL, line
            // feed and @. After a single @, 0 to 256 printable ASCII characters may follow. For
            // example, "user@host" matches, while 65 letters without @ do not.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[\u0001-\u0009\u000B-\u003F\u0041-\u07FF\u0800-\uFFFF]{0,64}(@[\x20-\x3F\x40-\x7E]{0,256}){0,1}$");

            // ユーザー一覧のログイン名チェック
            System.Text.RegularExpressions.Match match = reg.Match(this.textBoxListUsername.Text.ToLower());
            // An empty login name is accepted without a warning, so only non-empty text that fails
            // the pattern (checked in lower case) is reported.
            if (!match.Success && (this.textBoxListUsername.Text != ""))
            {
                // The message is built from the field label plus a generic input message, and it
                // uses the parent form's title as the caption.
                MessageBox.Show(this,
                                SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_COMMUNICATION_USER_LOGIN_NAME") + " " +
                                SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_Input_value"),
                                this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bStatus = false;
                nextPageIndex = -1; //PRQA S 1040
            }

            return nextPageIndex;
        }

        /// <summary>
        /// Wizard_Back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private int CommunicationSettingsControl_WizardBack(object sender, WizardPageEventArgs e)
        {
            // Restores the Next caption that VisibleChanged replaced with the IDS_SEARCH text.
            this.GetWizard().btnNext.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_NEXT_ARROW");

            // Going back saves the current entries without validation, so returning to this page
            // shows them again.
            this.FillParameters();

            return 0;
        }

        /// <summary>
        /// Radioボタン変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // v1 cmmunity
            this.labelReadCommunity.Enabled = this.radioButtonSnmpV1.Checked;
            // The community labels and boxes follow the v1 button, and the v3 user controls follow
            // the v3 button. Switching versions raises this handler for both buttons, and each run
            // sets the same states.
            this.labelWriteCommunity.Enabled = this.radioButtonSnmpV1.Checked;
            this.textBoxReadCommunity.Enabled = this.radioButtonSnmpV1.Checked;
            this.textBoxWriteCommunity.Enabled = this.radioButtonSnmpV1.Checked;

            // v3
            this.checkBoxAuthentication.Enabled = this.radioButtonSnmpV3.Checked;
            this.textBoxUsername.Enabled = this.radioButtonSnmpV3.Checked;
            this.labelUsername.Enabled = this.radioButtonSnmpV3.Checked;

            // Also runs the check box rules so the authentication and privacy controls follow the
            // version change.
            this.checkBox_CheckedChanged(sender, e);
        }

        /// <summary>
        /// 認証ボタン、暗号化ボタン状態変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // 認証
            this.labelAuthMethod.Enabled =
                this.comboBoxAuthMethod.Enabled =
                this.labelPassword.Enabled =
                this.textBoxPassword.Enabled =
                this.checkBoxEncryption.Enabled =
                    this.radioButtonSnmpV3.Checked && this.checkBoxAuthentication.Checked;

            // プライバシー
            this.labelEncryptionType.Enabled =
                this.labelPrivacyPasswd.Enabled =
                this.comboBoxEncryptionType.Enabled =
                this.textBoxPrivacyPasswd.Enabled =
                    this.radioButtonSnmpV3.Checked && this.checkBoxEncryption.Checked && this.checkBoxAuthentication.Checked;

        }

        /// <summary>
        /// 空白エリアをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelCenter_Click(object sender, System.EventArgs e)
        {
            // Clicking empty space takes focus away from the text boxes.
            panelCenter.Focus();
        }

        /// <summary>
        /// 表示が変わるたびに
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommunicationSettingsPage_VisibleChanged(Object sender, EventArgs e)
        {
            // VisibleChanged fires on hide as well as show, so loading runs only when the page
            // appears.
            if (this.Visible)
            {
                // プルダウンリストで「SHA512」と「AES」を選択時にオプションの一覧取得で
                // ERR0002が発生するので、ここでインデックスを設定する。
                this.comboBoxEncryptionType.SelectedIndex = 0; 
                // Both combos get the first item before anything else, so they always have a
                // selection even when Parameters is null, and FillParameters can read
                // SelectedItem.
                this.comboBoxAuthMethod.SelectedIndex = 0;

                if (this.Parameters != null)
                {
                    // Integer division drops the fraction, so 5500 ms shows as 5 seconds.
                    this.numericUpDownTimeout.Value = this.Parameters.SnmpTimeout/1000;
                    this.numericUpDownRetries.Value = this.Parameters.SnmpRetries;

                    // 機器との通信設定
                    // ユーザー一覧
                    this.textBoxListUsername.Text = Parameters.UserListLogin;

                    // パスワード
                    this.textBoxListPassword.Text = Parameters.UserListPassword;

                    // Each assignment raises radioButton_CheckedChanged, which refreshes the
                    // enabled states to match the loaded version.
                    this.radioButtonSnmpV1.Checked = this.Parameters.SnmpVersion.Equals(SnmpProtocolVersion.SnmpV1V2);
                    this.radioButtonSnmpV3.Checked = this.Parameters.SnmpVersion.Equals(SnmpProtocolVersion.SnmpV3);

                    this.textBoxReadCommunity.Text = Parameters.ReadCommunity;
                    this.textBoxWriteCommunity.Text = Parameters.WriteCommunity;
                    this.textBoxUsername.Text = Parameters.UserName;
                    this.textBoxPassword.Text = Parameters.Password;
                    this.textBoxPrivacyPasswd.Text = Parameters.PrivacyPassword;
                    // Setting these check boxes raises checkBox_CheckedChanged, so the dependent
                    // controls are enabled or disabled again after loading.
                    this.checkBoxAuthentication.Checked = Parameters.AuthenticationEnabled;
                    this.checkBoxEncryption.Checked = Parameters.EncryptionEnabled;

                    // "SHA-512" is the fallback; any method that the switch below does not list,
                    // SHA512 included, keeps this selection. These literals must equal the item
                    // texts from the resources.
                    this.comboBoxAuthMethod.SelectedItem = "SHA-512";
                    // ハッシュタイプ
                    switch (Parameters.AuthenticationMethod)
                    {
                        case AuthenticationType.MD5:
                            this.comboBoxAuthMethod.SelectedItem = "MD5";
                            break;
                        case AuthenticationType.SHA1:
                            this.comboBoxAuthMethod.SelectedItem = "SHA-1";
                            break;
                        case AuthenticationType.SHA224:
                            this.comboBoxAuthMethod.SelectedItem = "SHA-224";
                            break;
                        case AuthenticationType.SHA256:
                            this.comboBoxAuthMethod.SelectedItem = "SHA-256";
                            break;
                        case AuthenticationType.SHA384:
                            this.comboBoxAuthMethod.SelectedItem = "SHA-384"; break;
                    }

                    // 暗号化タイプ
                    this.comboBoxEncryptionType.SelectedItem = "AES";
                    // DES shows as "DES" and every other mode as "AES"; FillParameters maps "AES"
                    // back to AES128 and anything else to DES.
                    this.comboBoxEncryptionType.SelectedItem = this.Parameters.EncryptionMode.Equals(EncryptionType.DES)
                        ? "DES"
                        : "AES";
                }

                // Focus goes to the panel so no text box is active when the page opens.
                panelCenter.Focus();
                // Next is relabelled with the IDS_SEARCH text while this page is shown, and Back
                // is enabled.
                this.GetWizard().btnNext.Text = SELLELOR.Applications.MainDialog.GUI.MainList.resmgr.GetString("IDS_SEARCH");
                this.GetWizard().btnBack.Enabled = true;

            }
        }

        /// <summary>
        /// 機器との通信設定
        /// ユーザー一覧テキストボックス内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxListUsername_TextChanged(object sender, EventArgs e)
        {
            TextChanged -= textBoxListUsername_TextChanged;

            // Shift-JIS counts ASCII characters as one byte and full-width Japanese characters as
            // two, so the cap is on bytes rather than characters.
            System.Text.Encoding shiftJisEnc = System.Text.Encoding.GetEncoding("shift-jis");
            
            // Removes one character per pass until the text fits. For example, 193 full-width
            // characters are 386 bytes, so one is removed, leaving 384.
            while (385 < shiftJisEnc.GetByteCount(((TextBox) sender).Text))
            {
                // The character just before the caret is removed, which is the one just typed at
                // the caret; with the caret at the start, the first character goes instead.
                int selectionStart = ((TextBox) sender).SelectionStart - 1;
                if (selectionStart < 0)
                {
                    selectionStart = 0;
                }

                ((TextBox) sender).Text = ((TextBox) sender).Text.Remove(selectionStart, 1);
                ((TextBox) sender).SelectionStart = selectionStart;
            }
        }

        /// <summary>
        /// 機器との通信設定
        /// パスワードテキストボックス内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxListPassword_TextChanged(object sender, EventArgs e)
        {
            System.Text.RegularExpressions.Regex reg =
                new System.Text.RegularExpressions.Regex(@"^[\u0001-\uFFFF]*$");

            // Assigning Text inside the loop raises TextChanged again, so the handler runs once
            // more on the shortened text.
            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!reg.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// テキストボックス内容
        /// リードコミュニティ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxReadCommunity_TextChanged(object sender, EventArgs e)
        {
            // Keeps only characters from space through tilde, the printable ASCII range.
            System.Text.RegularExpressions.Regex reg =
                new System.Text.RegularExpressions.Regex(@"^[\x20-\x7Ey]*$");

            // Each character is tested alone, and a failing one is removed with the caret placed
            // at its position.
            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!reg.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// テキストボックス内容
        /// ライトコミュニティ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxWriteCommunity_TextChanged(object sender, EventArgs e)
        {
            // Same printable ASCII filter as the read community box.
            System.Text.RegularExpressions.Regex reg =
                new System.Text.RegularExpressions.Regex(@"^[\x20-\x7Ey]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!reg.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// テキストボックス内容
        /// ユーザー名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxUsername_TextChanged(object sender, EventArgs e)
        {
            // Like the list password filter, this removes only NUL characters from the v3 user
            // name.
            System.Text.RegularExpressions.Regex reg =
                new System.Text.RegularExpressions.Regex(@"^[\u0001-\uFFFF]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!reg.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// テキストボックス内容
        /// パスワード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            // Same NUL-only filter for the v3 authentication password; the privacy password box
            // has no such handler.
            System.Text.RegularExpressions.Regex reg =
                new System.Text.RegularExpressions.Regex(@"^[\u0001-\uFFFF]*$");

            for (int i = 0; i < ((TextBox)sender).TextLength; i++)
            {
                if (!reg.IsMatch(((TextBox)sender).Text[i].ToString()))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(i, 1);
                    ((TextBox)sender).SelectionStart = i;
                }
            }
        }

        /// <summary>
        /// リソースをクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base WizardPage disposes its own resources in both cases.
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationSettingsPage)); // PRQA S 3706  // PRQA S 3400
            this.labelTimeout = new System.Windows.Forms.Label();
            this.numericUpDownTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelRetries = new System.Windows.Forms.Label();
            this.numericUpDownRetries = new System.Windows.Forms.NumericUpDown();
            this.radioButtonSnmpV1 = new System.Windows.Forms.RadioButton();
            this.labelReadCommunity = new System.Windows.Forms.Label();
            this.textBoxReadCommunity = new System.Windows.Forms.TextBox();
            this.labelWriteCommunity = new System.Windows.Forms.Label();
            this.textBoxWriteCommunity = new System.Windows.Forms.TextBox();
            this.radioButtonSnmpV3 = new System.Windows.Forms.RadioButton();
            this.labelUsername = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.checkBoxAuthentication = new System.Windows.Forms.CheckBox();
            this.labelAuthMethod = new System.Windows.Forms.Label();
            this.comboBoxAuthMethod = new System.Windows.Forms.ComboBox();
            this.labelEncryptionType = new System.Windows.Forms.Label();
            this.checkBoxEncryption = new System.Windows.Forms.CheckBox();
            this.comboBoxEncryptionType = new System.Windows.Forms.ComboBox();
            this.labelUserlist = new System.Windows.Forms.Label();
            this.labelListUsername = new System.Windows.Forms.Label();
            this.labelListPassword = new System.Windows.Forms.Label();
            this.textBoxListUsername = new System.Windows.Forms.TextBox();
            this.textBoxListPassword = new System.Windows.Forms.TextBox();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.textBoxPrivacyPasswd = new System.Windows.Forms.TextBox();
            this.labelPrivacyPasswd = new System.Windows.Forms.Label();
            this.checkBox_SSL = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox_AuthenticateModeSwitch = new System.Windows.Forms.GroupBox();
            this.radioButton_UserSettingOnTheDevice = new System.Windows.Forms.RadioButton();
            this.radioButton_UserLocalAuthentication = new System.Windows.Forms.RadioButton();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelTopDescription = new System.Windows.Forms.Label();
            this.labelTopCaption = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRetries)).BeginInit();
            this.panelCenter.SuspendLayout();
            this.groupBox_AuthenticateModeSwitch.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTimeout
            // 
            resources.ApplyResources(this.labelTimeout, "labelTimeout");
            this.labelTimeout.Name = "labelTimeout";
            // 
            // numericUpDownTimeout
            // 
            resources.ApplyResources(this.numericUpDownTimeout, "numericUpDownTimeout");
            this.numericUpDownTimeout.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericUpDownTimeout.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownTimeout.Name = "numericUpDownTimeout";
            this.numericUpDownTimeout.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // labelRetries
            // 
            resources.ApplyResources(this.labelRetries, "labelRetries");
            this.labelRetries.Name = "labelRetries";
            // 
            // numericUpDownRetries
            // 
            resources.ApplyResources(this.numericUpDownRetries, "numericUpDownRetries");
            this.numericUpDownRetries.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownRetries.Name = "numericUpDownRetries";
            // 
            // radioButtonSnmpV1
            // 
            resources.ApplyResources(this.radioButtonSnmpV1, "radioButtonSnmpV1");
            this.radioButtonSnmpV1.Checked = true;
            this.radioButtonSnmpV1.Name = "radioButtonSnmpV1";
            this.radioButtonSnmpV1.TabStop = true;
            this.radioButtonSnmpV1.UseVisualStyleBackColor = true;
            this.radioButtonSnmpV1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // labelReadCommunity
            // 
            resources.ApplyResources(this.labelReadCommunity, "labelReadCommunity");
            this.labelReadCommunity.Name = "labelReadCommunity";
            // 
            // textBoxReadCommunity
            // 
            resources.ApplyResources(this.textBoxReadCommunity, "textBoxReadCommunity");
            this.textBoxReadCommunity.Name = "textBoxReadCommunity";
            this.textBoxReadCommunity.TextChanged += new System.EventHandler(this.textBoxReadCommunity_TextChanged);
            // 
            // labelWriteCommunity
            // 
            resources.ApplyResources(this.labelWriteCommunity, "labelWriteCommunity");
            this.labelWriteCommunity.Name = "labelWriteCommunity";
            // 
            // textBoxWriteCommunity
            // 
            resources.ApplyResources(this.textBoxWriteCommunity, "textBoxWriteCommunity");
            this.textBoxWriteCommunity.Name = "textBoxWriteCommunity";
            this.textBoxWriteCommunity.TextChanged += new System.EventHandler(this.textBoxWriteCommunity_TextChanged);
            // 
            // radioButtonSnmpV3
            // 
            resources.ApplyResources(this.radioButtonSnmpV3, "radioButtonSnmpV3");
            this.radioButtonSnmpV3.Name = "radioButtonSnmpV3";
            this.radioButtonSnmpV3.UseVisualStyleBackColor = true;
            this.radioButtonSnmpV3.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.TextChanged += new System.EventHandler(this.textBoxUsername_TextChanged);
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // checkBoxAuthentication
            // 
            resources.ApplyResources(this.checkBoxAuthentication, "checkBoxAuthentication");
            this.checkBoxAuthentication.Name = "checkBoxAuthentication";
            this.checkBoxAuthentication.UseVisualStyleBackColor = true;
            this.checkBoxAuthentication.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelAuthMethod
            // 
            resources.ApplyResources(this.labelAuthMethod, "labelAuthMethod");
            this.labelAuthMethod.Name = "labelAuthMethod";
            // 
            // comboBoxAuthMethod
            // 
            this.comboBoxAuthMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxAuthMethod, "comboBoxAuthMethod");
            this.comboBoxAuthMethod.FormattingEnabled = true;
            this.comboBoxAuthMethod.Items.AddRange(new object[] {
            resources.GetString("comboBoxAuthMethod.Items"),
            resources.GetString("comboBoxAuthMethod.Items1"),
            resources.GetString("comboBoxAuthMethod.Items2"),
            resources.GetString("comboBoxAuthMethod.Items3"),
            resources.GetString("comboBoxAuthMethod.Items4"),
            resources.GetString("comboBoxAuthMethod.Items5")});
            this.comboBoxAuthMethod.Name = "comboBoxAuthMethod";
            // 
            // labelEncryptionType
            // 
            resources.ApplyResources(this.labelEncryptionType, "labelEncryptionType");
            this.labelEncryptionType.Name = "labelEncryptionType";
            // 
            // checkBoxEncryption
            // 
            resources.ApplyResources(this.checkBoxEncryption, "checkBoxEncryption");
            this.checkBoxEncryption.Name = "checkBoxEncryption";
            this.checkBoxEncryption.UseVisualStyleBackColor = true;
            this.checkBoxEncryption.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // comboBoxEncryptionType
            // 
            this.comboBoxEncryptionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxEncryptionType, "comboBoxEncryptionType");
            this.comboBoxEncryptionType.FormattingEnabled = true;
            this.comboBoxEncryptionType.Items.AddRange(new object[] {
            resources.GetString("comboBoxEncryptionType.Items"),
            resources.GetString("comboBoxEncryptionType.Items1")});
            this.comboBoxEncryptionType.Name = "comboBoxEncryptionType";
            // 
            // labelUserlist
            // 
            resources.ApplyResources(this.labelUserlist, "labelUserlist");
            this.labelUserlist.Name = "labelUserlist";
            // 
            // labelListUsername
            // 
            resources.ApplyResources(this.labelListUsername, "labelListUsername");
            this.labelListUsername.Name = "labelListUsername";
            // 
            // labelListPassword
            // 
            resources.ApplyResources(this.labelListPassword, "labelListPassword");
            this.labelListPassword.Name = "labelListPassword";
            // 
            // textBoxListUsername
            // 
            resources.ApplyResources(this.textBoxListUsername, "textBoxListUsername");
            this.textBoxListUsername.Name = "textBoxListUsername";
            this.textBoxListUsername.TextChanged += new System.EventHandler(this.textBoxListUsername_TextChanged);
            // 
            // textBoxListPassword
            // 
            resources.ApplyResources(this.textBoxListPassword, "textBoxListPassword");
            this.textBoxListPassword.Name = "textBoxListPassword";
            this.textBoxListPassword.UseSystemPasswordChar = true;
            this.textBoxListPassword.TextChanged += new System.EventHandler(this.textBoxListPassword_TextChanged);
            // 
            // panelCenter
            // 
            resources.ApplyResources(this.panelCenter, "panelCenter");
            this.panelCenter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCenter.Controls.Add(this.textBoxPrivacyPasswd);
            this.panelCenter.Controls.Add(this.labelPrivacyPasswd);
            this.panelCenter.Controls.Add(this.checkBox_SSL);
            this.panelCenter.Controls.Add(this.label5);
            this.panelCenter.Controls.Add(this.groupBox_AuthenticateModeSwitch);
            this.panelCenter.Controls.Add(this.numericUpDownRetries);
            this.panelCenter.Controls.Add(this.labelUserlist);
            this.panelCenter.Controls.Add(this.numericUpDownTimeout);
            this.panelCenter.Controls.Add(this.textBoxListUsername);
            this.panelCenter.Controls.Add(this.labelRetries);
            this.panelCenter.Controls.Add(this.labelListUsername);
            this.panelCenter.Controls.Add(this.labelTimeout);
            this.panelCenter.Controls.Add(this.textBoxListPassword);
            this.panelCenter.Controls.Add(this.labelAuthMethod);
            this.panelCenter.Controls.Add(this.labelListPassword);
            this.panelCenter.Controls.Add(this.radioButtonSnmpV1);
            this.panelCenter.Controls.Add(this.labelEncryptionType);
            this.panelCenter.Controls.Add(this.textBoxWriteCommunity);
            this.panelCenter.Controls.Add(this.checkBoxEncryption);
            this.panelCenter.Controls.Add(this.textBoxReadCommunity);
            this.panelCenter.Controls.Add(this.comboBoxAuthMethod);
            this.panelCenter.Controls.Add(this.labelWriteCommunity);
            this.panelCenter.Controls.Add(this.comboBoxEncryptionType);
            this.panelCenter.Controls.Add(this.labelReadCommunity);
            this.panelCenter.Controls.Add(this.checkBoxAuthentication);
            this.panelCenter.Controls.Add(this.radioButtonSnmpV3);
            this.panelCenter.Controls.Add(this.labelUsername);
            this.panelCenter.Controls.Add(this.textBoxPassword);
            this.panelCenter.Controls.Add(this.labelPassword);
            this.panelCenter.Controls.Add(this.textBoxUsername);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Click += new System.EventHandler(this.panelCenter_Click);
            // 
            // textBoxPrivacyPasswd
            // 
            resources.ApplyResources(this.textBoxPrivacyPasswd, "textBoxPrivacyPasswd");
            this.textBoxPrivacyPasswd.Name = "textBoxPrivacyPasswd";
            this.textBoxPrivacyPasswd.UseSystemPasswordChar = true;
            // 
            // labelPrivacyPasswd
            // 
            resources.ApplyResources(this.labelPrivacyPasswd, "labelPrivacyPasswd");
            this.labelPrivacyPasswd.Name = "labelPrivacyPasswd";
            // 
            // checkBox_SSL
            // 
            resources.ApplyResources(this.checkBox_SSL, "checkBox_SSL");
            this.checkBox_SSL.Name = "checkBox_SSL";
            this.checkBox_SSL.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // groupBox_AuthenticateModeSwitch
            // 
            this.groupBox_AuthenticateModeSwitch.Controls.Add(this.radioButton_UserSettingOnTheDevice);
            this.groupBox_AuthenticateModeSwitch.Controls.Add(this.radioButton_UserLocalAuthentication);
            resources.ApplyResources(this.groupBox_AuthenticateModeSwitch, "groupBox_AuthenticateModeSwitch");
            this.groupBox_AuthenticateModeSwitch.Name = "groupBox_AuthenticateModeSwitch";
            this.groupBox_AuthenticateModeSwitch.TabStop = false;
            // 
            // radioButton_UserSettingOnTheDevice
            // 
            resources.ApplyResources(this.radioButton_UserSettingOnTheDevice, "radioButton_UserSettingOnTheDevice");
            this.radioButton_UserSettingOnTheDevice.Name = "radioButton_UserSettingOnTheDevice";
            this.radioButton_UserSettingOnTheDevice.UseVisualStyleBackColor = true;
            // 
            // radioButton_UserLocalAuthentication
            // 
            resources.ApplyResources(this.radioButton_UserLocalAuthentication, "radioButton_UserLocalAuthentication");
            this.radioButton_UserLocalAuthentication.Checked = true;
            this.radioButton_UserLocalAuthentication.Name = "radioButton_UserLocalAuthentication";
            this.radioButton_UserLocalAuthentication.TabStop = true;
            this.radioButton_UserLocalAuthentication.UseVisualStyleBackColor = true;
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.SystemColors.Window;
            this.panelTop.Controls.Add(this.labelTopDescription);
            this.panelTop.Controls.Add(this.labelTopCaption);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // labelTopDescription
            // 
            resources.ApplyResources(this.labelTopDescription, "labelTopDescription");
            this.labelTopDescription.Name = "labelTopDescription";
            // 
            // labelTopCaption
            // 
            resources.ApplyResources(this.labelTopCaption, "labelTopCaption");
            this.labelTopCaption.Name = "labelTopCaption";
            // 
            // CommunicationSettingsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelCenter);
            this.Name = "CommunicationSettingsPage";
            resources.ApplyResources(this, "$this");
            this.WizardNext += new SELLELOR.Applications.MainDialog.Application.Discovery.WizardPageEventHandler(this.CommunicationSettingsControl_WizardNext);
            this.WizardBack += new SELLELOR.Applications.MainDialog.Application.Discovery.WizardPageEventHandler(this.CommunicationSettingsControl_WizardBack);
            this.VisibleChanged += new System.EventHandler(this.CommunicationSettingsPage_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRetries)).EndInit();
            this.panelCenter.ResumeLayout(false);
            this.panelCenter.PerformLayout();
            this.groupBox_AuthenticateModeSwitch.ResumeLayout(false);
            this.groupBox_AuthenticateModeSwitch.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
