/*
 * Windows Forms window for viewing and changing calculator settings that live in static fields of
 * Common, MultiID, MultiFD and Calc; the form keeps no setting values of its own. Each numeric
 * setting pairs a text box with a Change It button: the box's TextChanged handler trims the text,
 * enables or disables the button, and applies the value when a trailing space is typed, and Enter
 * does the same. The parameterless click method parses, rounds or clamps the value, stores it, and
 * redraws its label. Toggles flip a flag and redraw, and four file-name settings are set through
 * XPCalLst.CalFileNm, using a file list for the current directory and the system dialogs. A 500 ms
 * timer redraws every label from the shared state, locks file and config buttons while
 * Common.running is true, and closes the form once Global.runFormUp is false. Common.configUp
 * marks an open instance and is cleared on each path that closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyNamespace
{
	/// <summary>
	/// Every label and toggle reads static fields, so two instances would show the same state;
	/// Config uses Common.configUp so that only one stays open.
	/// </summary>
	public class ConfigForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each numeric text box only stages text for the Change It button with the same suffix;
		/// nothing reaches the settings until that button's parameterless handler runs.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxMMax;
		private System.Windows.Forms.TextBox textBoxMaxDis;
		private System.Windows.Forms.TextBox textBoxMuDpG;
		private System.Windows.Forms.TextBox textBoxBaseI;
		private System.Windows.Forms.TextBox textBoxBaseO;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buttonAllowFHT;
        private System.Windows.Forms.Button buttonAutoD;
        private System.Windows.Forms.Button buttonBaseI;
        private System.Windows.Forms.Button buttonBaseO;
        private System.Windows.Forms.Button buttonChangeDir;
        private System.Windows.Forms.Button buttonDegMode;
        private System.Windows.Forms.Button buttonDiagOn;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Button buttonFMC;
        private System.Windows.Forms.Button buttonFRound;
        private System.Windows.Forms.Button buttonFTn;
        private System.Windows.Forms.Button buttonForceFHT;
        private System.Windows.Forms.Button buttonLog;
        private System.Windows.Forms.Button buttonMaxDis;
        private System.Windows.Forms.Button buttonMMax;
        private System.Windows.Forms.Button buttonMuDpG;
        private System.Windows.Forms.Button buttonPri;
        private System.Windows.Forms.Button buttonQuiet;
        private System.Windows.Forms.Button buttonRestoreConfig;
        private System.Windows.Forms.Button buttonSaveConfig;
        private System.Windows.Forms.Button buttonSaveTop;
        private System.Windows.Forms.Button buttonScieN;
        private System.Windows.Forms.Button buttonSelectFile;
        private System.Windows.Forms.Button buttonXZCIn;
        private System.Windows.Forms.Button buttonXZLOut;
        private System.Windows.Forms.Button buttonXZNIn;
        private System.Windows.Forms.Button buttonXZNOut;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogConfig;
        private System.Windows.Forms.Label labelAllowFHT;
        private System.Windows.Forms.Label labelAutoD;
        private System.Windows.Forms.Label labelBaseI;
        private System.Windows.Forms.Label labelBaseO;
        private System.Windows.Forms.Label labelDegMode;
        private System.Windows.Forms.Label labelDiagOn;
        private System.Windows.Forms.Label labelFilePath;
        private System.Windows.Forms.Label labelFMB;
        private System.Windows.Forms.Label labelFMC;
        private System.Windows.Forms.Label labelForceFHT;
        private System.Windows.Forms.Label labelFRound;
        private System.Windows.Forms.Label labelFTn;
        private System.Windows.Forms.Label labelHomeDir;
        private System.Windows.Forms.Label labelLog;
        private System.Windows.Forms.Label labelLogName;
        private System.Windows.Forms.Label labelMaxDis;
        private System.Windows.Forms.Label labelMMax;
        private System.Windows.Forms.Label labelMuDpG;
        private System.Windows.Forms.Label labelPri;
        private System.Windows.Forms.Label labelQuiet;
        private System.Windows.Forms.Label labelSaveTop;
        private System.Windows.Forms.Label labelScieN;
        private System.Windows.Forms.Label labelSelectedFile;
        private System.Windows.Forms.Label labelXZCIn;
        private System.Windows.Forms.Label labelXZLOut;
        private System.Windows.Forms.Label labelXZNIn;
        private System.Windows.Forms.Label labelXZNOut;
        /// <summary>
        /// Filled by GetFileNames with bare file names, without a directory. Selecting one only
        /// sets Common.selectFile; the Change It handlers decide what to do with it.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxFile;
        private System.Windows.Forms.OpenFileDialog openFileDialogConfig;
        /// <summary>
        /// Read-only output that DisplayFMB rewrites on every timer tick and after base or config
        /// changes.
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBoxFMB;
        private System.Windows.Forms.TextBox textBoxFMC;
        private System.Windows.Forms.TextBox textBoxFTn;
        private System.Windows.Forms.TextBox textBoxPri;
        private System.Windows.Forms.TextBox textBoxXZCIn;
        private System.Windows.Forms.TextBox textBoxXZLOut;
        private System.Windows.Forms.TextBox textBoxXZNIn;
        private System.Windows.Forms.TextBox textBoxXZNOut;
        /// <summary>
        /// Enabled in InitializeComponent with a 500 ms interval, so it starts ticking as soon as
        /// the form is built, even before Config runs.
        /// </summary>
        private System.Windows.Forms.Timer timerConfig;

		/// <summary>
		/// Only builds the controls. The labels keep the designer placeholder text until Config or
		/// the first timer tick fills them.
		/// </summary>
		public ConfigForm()
		{
            //starts up the Configuration Form (called by RunForm).
            InitializeComponent();
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// timerConfig was created inside components, so disposing components also stops and
		/// releases the timer. The close paths call this directly with true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Clean up any resources being used.
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.buttonAllowFHT = new System.Windows.Forms.Button();
            this.buttonAutoD = new System.Windows.Forms.Button();
            this.buttonBaseI = new System.Windows.Forms.Button();
            this.buttonBaseO = new System.Windows.Forms.Button();
            this.buttonChangeDir = new System.Windows.Forms.Button();
            this.buttonDegMode = new System.Windows.Forms.Button();
            this.buttonDiagOn = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonFMC = new System.Windows.Forms.Button();
            this.buttonForceFHT = new System.Windows.Forms.Button();
            this.buttonFRound = new System.Windows.Forms.Button();
            this.buttonFTn = new System.Windows.Forms.Button();
            this.buttonLog = new System.Windows.Forms.Button();
            this.buttonMaxDis = new System.Windows.Forms.Button();
            this.buttonMMax = new System.Windows.Forms.Button();
            this.buttonMuDpG = new System.Windows.Forms.Button();
            this.buttonPri = new System.Windows.Forms.Button();
            this.buttonQuiet = new System.Windows.Forms.Button();
            this.buttonRestoreConfig = new System.Windows.Forms.Button();
            this.buttonSaveConfig = new System.Windows.Forms.Button();
            this.buttonSaveTop = new System.Windows.Forms.Button();
            this.buttonScieN = new System.Windows.Forms.Button();
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.buttonXZCIn = new System.Windows.Forms.Button();
            this.buttonXZLOut = new System.Windows.Forms.Button();
            this.buttonXZNIn = new System.Windows.Forms.Button();
            this.buttonXZNOut = new System.Windows.Forms.Button();
            this.folderBrowserDialogConfig = new System.Windows.Forms.FolderBrowserDialog();
            this.labelAllowFHT = new System.Windows.Forms.Label();
            this.labelAutoD = new System.Windows.Forms.Label();
            this.labelBaseI = new System.Windows.Forms.Label();
            this.labelBaseO = new System.Windows.Forms.Label();
            this.labelDegMode = new System.Windows.Forms.Label();
            this.labelDiagOn = new System.Windows.Forms.Label();
            this.labelFilePath = new System.Windows.Forms.Label();
            this.labelFMB = new System.Windows.Forms.Label();
            this.labelFMC = new System.Windows.Forms.Label();
            this.labelForceFHT = new System.Windows.Forms.Label();
            this.labelFRound = new System.Windows.Forms.Label();
            this.labelFTn = new System.Windows.Forms.Label();
            this.labelHomeDir = new System.Windows.Forms.Label();
            this.labelLog = new System.Windows.Forms.Label();
            this.labelLogName = new System.Windows.Forms.Label();
            this.labelMaxDis = new System.Windows.Forms.Label();
            this.labelMMax = new System.Windows.Forms.Label();
            this.labelMuDpG = new System.Windows.Forms.Label();
            this.labelPri = new System.Windows.Forms.Label();
            this.labelQuiet = new System.Windows.Forms.Label();
            this.labelSaveTop = new System.Windows.Forms.Label();
            this.labelScieN = new System.Windows.Forms.Label();
            this.labelSelectedFile = new System.Windows.Forms.Label();
            this.labelXZCIn = new System.Windows.Forms.Label();
            this.labelXZLOut = new System.Windows.Forms.Label();
            this.labelXZNIn = new System.Windows.Forms.Label();
            this.labelXZNOut = new System.Windows.Forms.Label();
            this.listBoxFile = new System.Windows.Forms.ListBox();
            this.openFileDialogConfig = new System.Windows.Forms.OpenFileDialog();
            this.richTextBoxFMB = new System.Windows.Forms.RichTextBox();
            this.textBoxBaseI = new System.Windows.Forms.TextBox();
            this.textBoxBaseO = new System.Windows.Forms.TextBox();
            this.textBoxFMC = new System.Windows.Forms.TextBox();
            this.textBoxFTn = new System.Windows.Forms.TextBox();
            this.textBoxMaxDis = new System.Windows.Forms.TextBox();
            this.textBoxMMax = new System.Windows.Forms.TextBox();
            this.textBoxMuDpG = new System.Windows.Forms.TextBox();
            this.textBoxPri = new System.Windows.Forms.TextBox();
            this.textBoxXZCIn = new System.Windows.Forms.TextBox();
            this.textBoxXZLOut = new System.Windows.Forms.TextBox();
            this.textBoxXZNIn = new System.Windows.Forms.TextBox();
            this.textBoxXZNOut = new System.Windows.Forms.TextBox();
            this.timerConfig = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // buttonAllowFHT
            // 
            this.buttonAllowFHT.Location = new System.Drawing.Point(432, 208);
            this.buttonAllowFHT.Name = "buttonAllowFHT";
            this.buttonAllowFHT.Size = new System.Drawing.Size(48, 21);
            this.buttonAllowFHT.TabIndex = 119;
            this.buttonAllowFHT.Text = "Off";
            this.buttonAllowFHT.Click += new System.EventHandler(this.buttonAllowFHT_Click);
            // 
            // buttonAutoD
            // 
            this.buttonAutoD.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAutoD.Location = new System.Drawing.Point(240, 232);
            this.buttonAutoD.Name = "buttonAutoD";
            this.buttonAutoD.Size = new System.Drawing.Size(88, 21);
            this.buttonAutoD.TabIndex = 115;
            this.buttonAutoD.Text = "Is Off";
            this.buttonAutoD.Click += new System.EventHandler(this.buttonAutoD_Click);
            // 
            // buttonBaseI
            // 
            this.buttonBaseI.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBaseI.Location = new System.Drawing.Point(428, 128);
            this.buttonBaseI.Name = "buttonBaseI";
            this.buttonBaseI.Size = new System.Drawing.Size(88, 21);
            this.buttonBaseI.TabIndex = 111;
            this.buttonBaseI.Text = "Change It";
            this.buttonBaseI.Click += new System.EventHandler(this.buttonBaseI_Click);
            // 
            // buttonBaseO
            // 
            this.buttonBaseO.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBaseO.Location = new System.Drawing.Point(428, 152);
            this.buttonBaseO.Name = "buttonBaseO";
            this.buttonBaseO.Size = new System.Drawing.Size(88, 21);
            this.buttonBaseO.TabIndex = 112;
            this.buttonBaseO.Text = "Change It";
            this.buttonBaseO.Click += new System.EventHandler(this.buttonBaseO_Click);
            // 
            // buttonChangeDir
            // 
            this.buttonChangeDir.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonChangeDir.Location = new System.Drawing.Point(522, 104);
            this.buttonChangeDir.Name = "buttonChangeDir";
            this.buttonChangeDir.Size = new System.Drawing.Size(72, 48);
            this.buttonChangeDir.TabIndex = 136;
            this.buttonChangeDir.Text = "Change File Path";
            this.buttonChangeDir.Click += new System.EventHandler(this.buttonChangeDir_Click);
            // 
            // buttonDegMode
            // 
            this.buttonDegMode.Location = new System.Drawing.Point(560, 232);
            this.buttonDegMode.Name = "buttonDegMode";
            this.buttonDegMode.Size = new System.Drawing.Size(88, 21);
            this.buttonDegMode.TabIndex = 121;
            this.buttonDegMode.Text = "Is Off";
            this.buttonDegMode.Click += new System.EventHandler(this.buttonDegMode_Click);
            // 
            // buttonDiagOn
            // 
            this.buttonDiagOn.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDiagOn.Location = new System.Drawing.Point(240, 208);
            this.buttonDiagOn.Name = "buttonDiagOn";
            this.buttonDiagOn.Size = new System.Drawing.Size(88, 21);
            this.buttonDiagOn.TabIndex = 114;
            this.buttonDiagOn.Text = "Is Off";
            this.buttonDiagOn.Click += new System.EventHandler(this.buttonDiagOn_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExit.Location = new System.Drawing.Point(600, 64);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(72, 24);
            this.buttonExit.TabIndex = 138;
            this.buttonExit.Text = "Exit";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonFMC
            // 
            this.buttonFMC.Location = new System.Drawing.Point(428, 32);
            this.buttonFMC.Name = "buttonFMC";
            this.buttonFMC.Size = new System.Drawing.Size(88, 21);
            this.buttonFMC.TabIndex = 107;
            this.buttonFMC.Text = "Change It";
            this.buttonFMC.Click += new System.EventHandler(this.buttonFMC_Click);
            // 
            // buttonForceFHT
            // 
            this.buttonForceFHT.Location = new System.Drawing.Point(600, 208);
            this.buttonForceFHT.Name = "buttonForceFHT";
            this.buttonForceFHT.Size = new System.Drawing.Size(48, 21);
            this.buttonForceFHT.TabIndex = 120;
            this.buttonForceFHT.Text = "Off";
            this.buttonForceFHT.Click += new System.EventHandler(this.buttonForceFHT_Click);
            // 
            // buttonFRound
            // 
            this.buttonFRound.Location = new System.Drawing.Point(560, 256);
            this.buttonFRound.Name = "buttonFRound";
            this.buttonFRound.Size = new System.Drawing.Size(88, 21);
            this.buttonFRound.TabIndex = 122;
            this.buttonFRound.Text = "Is Off";
            this.buttonFRound.Click += new System.EventHandler(this.buttonFRound_Click);
            // 
            // buttonFTn
            // 
            this.buttonFTn.Location = new System.Drawing.Point(428, 80);
            this.buttonFTn.Name = "buttonFTn";
            this.buttonFTn.Size = new System.Drawing.Size(88, 22);
            this.buttonFTn.TabIndex = 109;
            this.buttonFTn.Text = "Change It";
            this.buttonFTn.Click += new System.EventHandler(this.buttonFTn_Click);
            // 
            // buttonLog
            // 
            this.buttonLog.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonLog.Location = new System.Drawing.Point(240, 304);
            this.buttonLog.Name = "buttonLog";
            this.buttonLog.Size = new System.Drawing.Size(88, 21);
            this.buttonLog.TabIndex = 118;
            this.buttonLog.Text = "Is Off";
            this.buttonLog.Click += new System.EventHandler(this.buttonLog_Click);
            // 
            // buttonMaxDis
            // 
            this.buttonMaxDis.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMaxDis.Location = new System.Drawing.Point(428, 56);
            this.buttonMaxDis.Name = "buttonMaxDis";
            this.buttonMaxDis.Size = new System.Drawing.Size(88, 21);
            this.buttonMaxDis.TabIndex = 108;
            this.buttonMaxDis.Text = "Change It";
            this.buttonMaxDis.Click += new System.EventHandler(this.buttonMaxDis_Click);
            // 
            // buttonMMax
            // 
            this.buttonMMax.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMMax.Location = new System.Drawing.Point(428, 8);
            this.buttonMMax.Name = "buttonMMax";
            this.buttonMMax.Size = new System.Drawing.Size(88, 21);
            this.buttonMMax.TabIndex = 106;
            this.buttonMMax.Text = "Change It";
            this.buttonMMax.Click += new System.EventHandler(this.buttonMMax_Click);
            // 
            // buttonMuDpG
            // 
            this.buttonMuDpG.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMuDpG.Location = new System.Drawing.Point(428, 105);
            this.buttonMuDpG.Name = "buttonMuDpG";
            this.buttonMuDpG.Size = new System.Drawing.Size(88, 21);
            this.buttonMuDpG.TabIndex = 110;
            this.buttonMuDpG.Text = "Change It";
            this.buttonMuDpG.Click += new System.EventHandler(this.buttonMuDpG_Click);
            // 
            // buttonPri
            // 
            this.buttonPri.Location = new System.Drawing.Point(428, 176);
            this.buttonPri.Name = "buttonPri";
            this.buttonPri.Size = new System.Drawing.Size(88, 21);
            this.buttonPri.TabIndex = 113;
            this.buttonPri.Text = "Change It";
            this.buttonPri.Click += new System.EventHandler(this.buttonPri_Click);
            // 
            // buttonQuiet
            // 
            this.buttonQuiet.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonQuiet.Location = new System.Drawing.Point(240, 280);
            this.buttonQuiet.Name = "buttonQuiet";
            this.buttonQuiet.Size = new System.Drawing.Size(88, 21);
            this.buttonQuiet.TabIndex = 117;
            this.buttonQuiet.Text = "Is Off";
            this.buttonQuiet.Click += new System.EventHandler(this.buttonQuiet_Click);
            // 
            // buttonRestoreConfig
            // 
            this.buttonRestoreConfig.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRestoreConfig.Location = new System.Drawing.Point(522, 56);
            this.buttonRestoreConfig.Name = "buttonRestoreConfig";
            this.buttonRestoreConfig.Size = new System.Drawing.Size(72, 40);
            this.buttonRestoreConfig.TabIndex = 135;
            this.buttonRestoreConfig.Text = "Restore Config";
            this.buttonRestoreConfig.Click += new System.EventHandler(this.buttonRestoreConfig_Click);
            // 
            // buttonSaveConfig
            // 
            this.buttonSaveConfig.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSaveConfig.Location = new System.Drawing.Point(522, 8);
            this.buttonSaveConfig.Name = "buttonSaveConfig";
            this.buttonSaveConfig.Size = new System.Drawing.Size(72, 40);
            this.buttonSaveConfig.TabIndex = 134;
            this.buttonSaveConfig.Text = "Save Config";
            this.buttonSaveConfig.Click += new System.EventHandler(this.buttonSaveConfig_Click);
            // 
            // buttonSaveTop
            // 
            this.buttonSaveTop.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSaveTop.Location = new System.Drawing.Point(240, 256);
            this.buttonSaveTop.Name = "buttonSaveTop";
            this.buttonSaveTop.Size = new System.Drawing.Size(88, 21);
            this.buttonSaveTop.TabIndex = 116;
            this.buttonSaveTop.Text = "Is Off";
            this.buttonSaveTop.Click += new System.EventHandler(this.buttonSaveTop_Click);
            // 
            // buttonScieN
            // 
            this.buttonScieN.Location = new System.Drawing.Point(560, 280);
            this.buttonScieN.Name = "buttonScieN";
            this.buttonScieN.Size = new System.Drawing.Size(88, 21);
            this.buttonScieN.TabIndex = 123;
            this.buttonScieN.Text = "Is Off";
            this.buttonScieN.Click += new System.EventHandler(this.buttonScieN_Click);
            // 
            // buttonSelectFile
            // 
            this.buttonSelectFile.Location = new System.Drawing.Point(600, 104);
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.Size = new System.Drawing.Size(72, 48);
            this.buttonSelectFile.TabIndex = 137;
            this.buttonSelectFile.Text = "Select a File";
            this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
            // 
            // buttonXZCIn
            // 
            this.buttonXZCIn.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonXZCIn.Location = new System.Drawing.Point(120, 424);
            this.buttonXZCIn.Name = "buttonXZCIn";
            this.buttonXZCIn.Size = new System.Drawing.Size(112, 21);
            this.buttonXZCIn.TabIndex = 124;
            this.buttonXZCIn.Text = "Change It";
            this.buttonXZCIn.Click += new System.EventHandler(this.buttonXZCIn_Click);
            // 
            // buttonXZLOut
            // 
            this.buttonXZLOut.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonXZLOut.Location = new System.Drawing.Point(128, 464);
            this.buttonXZLOut.Name = "buttonXZLOut";
            this.buttonXZLOut.Size = new System.Drawing.Size(104, 21);
            this.buttonXZLOut.TabIndex = 125;
            this.buttonXZLOut.Text = "Change It";
            this.buttonXZLOut.Click += new System.EventHandler(this.buttonXZLOut_Click);
            // 
            // buttonXZNIn
            // 
            this.buttonXZNIn.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonXZNIn.Location = new System.Drawing.Point(128, 504);
            this.buttonXZNIn.Name = "buttonXZNIn";
            this.buttonXZNIn.Size = new System.Drawing.Size(104, 21);
            this.buttonXZNIn.TabIndex = 126;
            this.buttonXZNIn.Text = "Change It";
            this.buttonXZNIn.Click += new System.EventHandler(this.buttonXZNIn_Click);
            // 
            // buttonXZNOut
            // 
            this.buttonXZNOut.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonXZNOut.Location = new System.Drawing.Point(128, 544);
            this.buttonXZNOut.Name = "buttonXZNOut";
            this.buttonXZNOut.Size = new System.Drawing.Size(104, 21);
            this.buttonXZNOut.TabIndex = 127;
            this.buttonXZNOut.Text = "Change It";
            this.buttonXZNOut.Click += new System.EventHandler(this.buttonXZNOut_Click);
            // 
            // labelAllowFHT
            // 
            this.labelAllowFHT.Location = new System.Drawing.Point(344, 208);
            this.labelAllowFHT.Name = "labelAllowFHT";
            this.labelAllowFHT.Size = new System.Drawing.Size(88, 23);
            this.labelAllowFHT.TabIndex = 63;
            this.labelAllowFHT.Text = "Allow FHT:";
            // 
            // labelAutoD
            // 
            this.labelAutoD.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAutoD.Location = new System.Drawing.Point(96, 232);
            this.labelAutoD.Name = "labelAutoD";
            this.labelAutoD.Size = new System.Drawing.Size(144, 16);
            this.labelAutoD.TabIndex = 6;
            this.labelAutoD.Text = "AutoDisplay mode:";
            // 
            // labelBaseI
            // 
            this.labelBaseI.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBaseI.Location = new System.Drawing.Point(72, 128);
            this.labelBaseI.Name = "labelBaseI";
            this.labelBaseI.Size = new System.Drawing.Size(256, 23);
            this.labelBaseI.TabIndex = 3;
            this.labelBaseI.Text = "Input base = 36 (max digit = z)";
            // 
            // labelBaseO
            // 
            this.labelBaseO.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBaseO.Location = new System.Drawing.Point(64, 152);
            this.labelBaseO.Name = "labelBaseO";
            this.labelBaseO.Size = new System.Drawing.Size(264, 23);
            this.labelBaseO.TabIndex = 4;
            this.labelBaseO.Text = "Output base = 36 (max digit = z)";
            // 
            // labelDegMode
            // 
            this.labelDegMode.Location = new System.Drawing.Point(456, 232);
            this.labelDegMode.Name = "labelDegMode";
            this.labelDegMode.Size = new System.Drawing.Size(104, 16);
            this.labelDegMode.TabIndex = 57;
            this.labelDegMode.Text = "Degree Mode:";
            // 
            // labelDiagOn
            // 
            this.labelDiagOn.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDiagOn.Location = new System.Drawing.Point(104, 208);
            this.labelDiagOn.Name = "labelDiagOn";
            this.labelDiagOn.Size = new System.Drawing.Size(136, 23);
            this.labelDiagOn.TabIndex = 5;
            this.labelDiagOn.Text = "Diagnostic mode:";
            // 
            // labelFilePath
            // 
            this.labelFilePath.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFilePath.Location = new System.Drawing.Point(24, 360);
            this.labelFilePath.Name = "labelFilePath";
            this.labelFilePath.Size = new System.Drawing.Size(632, 16);
            this.labelFilePath.TabIndex = 11;
            this.labelFilePath.Text = "File path: C:\\MMMMMMMMMMMM\\MMMMMMMMMM\\MMMMMMMMMMM\\MMMMMMMMM\\MMMMMM\\MMMMM";
            // 
            // labelFMB
            // 
            this.labelFMB.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFMB.Location = new System.Drawing.Point(8, 552);
            this.labelFMB.Name = "labelFMB";
            this.labelFMB.Size = new System.Drawing.Size(104, 16);
            this.labelFMB.TabIndex = 16;
            this.labelFMB.Text = "Modulo base:";
            // 
            // labelFMC
            // 
            this.labelFMC.Location = new System.Drawing.Point(24, 32);
            this.labelFMC.Name = "labelFMC";
            this.labelFMC.Size = new System.Drawing.Size(319, 16);
            this.labelFMC.TabIndex = 49;
            this.labelFMC.Text = "Decimal digits in mantissa = XXXXXXXXX";
            // 
            // labelForceFHT
            // 
            this.labelForceFHT.Location = new System.Drawing.Point(512, 208);
            this.labelForceFHT.Name = "labelForceFHT";
            this.labelForceFHT.Size = new System.Drawing.Size(88, 23);
            this.labelForceFHT.TabIndex = 64;
            this.labelForceFHT.Text = "Force FHT:";
            // 
            // labelFRound
            // 
            this.labelFRound.Location = new System.Drawing.Point(440, 256);
            this.labelFRound.Name = "labelFRound";
            this.labelFRound.Size = new System.Drawing.Size(120, 16);
            this.labelFRound.TabIndex = 56;
            this.labelFRound.Text = "Rounding mode:";
            // 
            // labelFTn
            // 
            this.labelFTn.Location = new System.Drawing.Point(0, 80);
            this.labelFTn.Name = "labelFTn";
            this.labelFTn.Size = new System.Drawing.Size(343, 16);
            this.labelFTn.TabIndex = 52;
            this.labelFTn.Text = "Digits to truncate in display = XXXXXXXXX";
            // 
            // labelHomeDir
            // 
            this.labelHomeDir.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHomeDir.Location = new System.Drawing.Point(32, 336);
            this.labelHomeDir.Name = "labelHomeDir";
            this.labelHomeDir.Size = new System.Drawing.Size(624, 16);
            this.labelHomeDir.TabIndex = 10;
            this.labelHomeDir.Text = "Home Dir: C:\\MMMMMMMMMMMM\\MMMMMMMMMM\\MMMMMMMMMMM\\MMMMMMMMM\\MMMMMM\\MMMMM";
            // 
            // labelLog
            // 
            this.labelLog.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLog.Location = new System.Drawing.Point(96, 304);
            this.labelLog.Name = "labelLog";
            this.labelLog.Size = new System.Drawing.Size(144, 16);
            this.labelLog.TabIndex = 9;
            this.labelLog.Text = "Log to file mode:";
            // 
            // labelLogName
            // 
            this.labelLogName.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLogName.Location = new System.Drawing.Point(336, 304);
            this.labelLogName.Name = "labelLogName";
            this.labelLogName.Size = new System.Drawing.Size(320, 16);
            this.labelLogName.TabIndex = 17;
            this.labelLogName.Text = "Log: NoNameXXXXXXXXXX.XPL";
            // 
            // labelMaxDis
            // 
            this.labelMaxDis.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMaxDis.Location = new System.Drawing.Point(64, 56);
            this.labelMaxDis.Name = "labelMaxDis";
            this.labelMaxDis.Size = new System.Drawing.Size(279, 16);
            this.labelMaxDis.TabIndex = 1;
            this.labelMaxDis.Text = "Max digits in display = XXXXXXXXX";
            // 
            // labelMMax
            // 
            this.labelMMax.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMMax.Location = new System.Drawing.Point(24, 8);
            this.labelMMax.Name = "labelMMax";
            this.labelMMax.Size = new System.Drawing.Size(319, 16);
            this.labelMMax.TabIndex = 0;
            this.labelMMax.Text = "Max decimal digits allowed = XXXXXXXXX";
            // 
            // labelMuDpG
            // 
            this.labelMuDpG.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMuDpG.Location = new System.Drawing.Point(16, 104);
            this.labelMuDpG.Name = "labelMuDpG";
            this.labelMuDpG.Size = new System.Drawing.Size(327, 23);
            this.labelMuDpG.TabIndex = 2;
            this.labelMuDpG.Text = "Digits per group in display = XXXXXXXXX";
            // 
            // labelPri
            // 
            this.labelPri.Location = new System.Drawing.Point(72, 176);
            this.labelPri.Name = "labelPri";
            this.labelPri.Size = new System.Drawing.Size(256, 23);
            this.labelPri.TabIndex = 139;
            this.labelPri.Text = "Execution Priority [-2, 2] = -2";
            // 
            // labelQuiet
            // 
            this.labelQuiet.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelQuiet.Location = new System.Drawing.Point(144, 280);
            this.labelQuiet.Name = "labelQuiet";
            this.labelQuiet.Size = new System.Drawing.Size(96, 16);
            this.labelQuiet.TabIndex = 8;
            this.labelQuiet.Text = "Quiet mode:";
            // 
            // labelSaveTop
            // 
            this.labelSaveTop.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSaveTop.Location = new System.Drawing.Point(88, 256);
            this.labelSaveTop.Name = "labelSaveTop";
            this.labelSaveTop.Size = new System.Drawing.Size(152, 16);
            this.labelSaveTop.TabIndex = 7;
            this.labelSaveTop.Text = "Save LastTop mode:";
            // 
            // labelScieN
            // 
            this.labelScieN.Location = new System.Drawing.Point(392, 280);
            this.labelScieN.Name = "labelScieN";
            this.labelScieN.Size = new System.Drawing.Size(168, 16);
            this.labelScieN.TabIndex = 55;
            this.labelScieN.Text = "Scientific notation:";
            // 
            // labelSelectedFile
            // 
            this.labelSelectedFile.Location = new System.Drawing.Point(120, 384);
            this.labelSelectedFile.Name = "labelSelectedFile";
            this.labelSelectedFile.Size = new System.Drawing.Size(352, 16);
            this.labelSelectedFile.TabIndex = 48;
            this.labelSelectedFile.Text = "Selected file: NoName.XPL";
            // 
            // labelXZCIn
            // 
            this.labelXZCIn.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelXZCIn.Location = new System.Drawing.Point(16, 408);
            this.labelXZCIn.Name = "labelXZCIn";
            this.labelXZCIn.Size = new System.Drawing.Size(456, 16);
            this.labelXZCIn.TabIndex = 12;
            this.labelXZCIn.Text = "Calculator code file XZCIn: <Not set>";
            // 
            // labelXZLOut
            // 
            this.labelXZLOut.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelXZLOut.Location = new System.Drawing.Point(48, 448);
            this.labelXZLOut.Name = "labelXZLOut";
            this.labelXZLOut.Size = new System.Drawing.Size(424, 16);
            this.labelXZLOut.TabIndex = 13;
            this.labelXZLOut.Text = "Output log file XZLOut: <Not set>";
            // 
            // labelXZNIn
            // 
            this.labelXZNIn.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelXZNIn.Location = new System.Drawing.Point(40, 488);
            this.labelXZNIn.Name = "labelXZNIn";
            this.labelXZNIn.Size = new System.Drawing.Size(432, 16);
            this.labelXZNIn.TabIndex = 14;
            this.labelXZNIn.Text = "Input number file XZNIn: <Not set>";
            // 
            // labelXZNOut
            // 
            this.labelXZNOut.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelXZNOut.Location = new System.Drawing.Point(24, 528);
            this.labelXZNOut.Name = "labelXZNOut";
            this.labelXZNOut.Size = new System.Drawing.Size(448, 16);
            this.labelXZNOut.TabIndex = 15;
            this.labelXZNOut.Text = "Output number file XZNOut: <Not set>";
            // 
            // listBoxFile
            // 
            this.listBoxFile.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxFile.ItemHeight = 16;
            this.listBoxFile.Location = new System.Drawing.Point(480, 384);
            this.listBoxFile.Name = "listBoxFile";
            this.listBoxFile.ScrollAlwaysVisible = true;
            this.listBoxFile.Size = new System.Drawing.Size(198, 212);
            this.listBoxFile.TabIndex = 132;
            this.listBoxFile.SelectedIndexChanged += new System.EventHandler(this.listBoxFile_SelectedIndexChanged);
            // 
            // openFileDialogConfig
            // 
            this.openFileDialogConfig.Title = "<Title ?>";
            // 
            // richTextBoxFMB
            // 
            this.richTextBoxFMB.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBoxFMB.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxFMB.Location = new System.Drawing.Point(16, 568);
            this.richTextBoxFMB.Name = "richTextBoxFMB";
            this.richTextBoxFMB.ReadOnly = true;
            this.richTextBoxFMB.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.richTextBoxFMB.Size = new System.Drawing.Size(456, 37);
            this.richTextBoxFMB.TabIndex = 133;
            this.richTextBoxFMB.Text = "111111111111111111111111111111111111111111111111111111111111";
            // 
            // textBoxBaseI
            // 
            this.textBoxBaseI.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBaseI.Location = new System.Drawing.Point(339, 127);
            this.textBoxBaseI.Name = "textBoxBaseI";
            this.textBoxBaseI.Size = new System.Drawing.Size(84, 22);
            this.textBoxBaseI.TabIndex = 103;
            this.textBoxBaseI.TextChanged += new System.EventHandler(this.textBoxBaseI_TextChanged);
            this.textBoxBaseI.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBaseI_KeyDown);
            // 
            // textBoxBaseO
            // 
            this.textBoxBaseO.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBaseO.Location = new System.Drawing.Point(338, 152);
            this.textBoxBaseO.Name = "textBoxBaseO";
            this.textBoxBaseO.Size = new System.Drawing.Size(84, 22);
            this.textBoxBaseO.TabIndex = 104;
            this.textBoxBaseO.TextChanged += new System.EventHandler(this.textBoxBaseO_TextChanged);
            this.textBoxBaseO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBaseO_KeyDown);
            // 
            // textBoxFMC
            // 
            this.textBoxFMC.Location = new System.Drawing.Point(339, 31);
            this.textBoxFMC.Name = "textBoxFMC";
            this.textBoxFMC.Size = new System.Drawing.Size(84, 22);
            this.textBoxFMC.TabIndex = 99;
            this.textBoxFMC.TextChanged += new System.EventHandler(this.textBoxFMC_TextChanged);
            this.textBoxFMC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFMC_KeyDown);
            // 
            // textBoxFTn
            // 
            this.textBoxFTn.Location = new System.Drawing.Point(338, 80);
            this.textBoxFTn.Name = "textBoxFTn";
            this.textBoxFTn.Size = new System.Drawing.Size(84, 22);
            this.textBoxFTn.TabIndex = 101;
            this.textBoxFTn.TextChanged += new System.EventHandler(this.textBoxFTn_TextChanged);
            this.textBoxFTn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFTn_KeyDown);
            // 
            // textBoxMaxDis
            // 
            this.textBoxMaxDis.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxMaxDis.Location = new System.Drawing.Point(338, 56);
            this.textBoxMaxDis.Name = "textBoxMaxDis";
            this.textBoxMaxDis.Size = new System.Drawing.Size(84, 22);
            this.textBoxMaxDis.TabIndex = 100;
            this.textBoxMaxDis.TextChanged += new System.EventHandler(this.textBoxMaxDis_TextChanged);
            this.textBoxMaxDis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxMaxDis_KeyDown);
            // 
            // textBoxMMax
            // 
            this.textBoxMMax.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxMMax.Location = new System.Drawing.Point(339, 7);
            this.textBoxMMax.Name = "textBoxMMax";
            this.textBoxMMax.Size = new System.Drawing.Size(84, 22);
            this.textBoxMMax.TabIndex = 98;
            this.textBoxMMax.TextChanged += new System.EventHandler(this.textBoxMMax_TextChanged);
            this.textBoxMMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxMMax_KeyDown);
            // 
            // textBoxMuDpG
            // 
            this.textBoxMuDpG.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxMuDpG.Location = new System.Drawing.Point(338, 104);
            this.textBoxMuDpG.Name = "textBoxMuDpG";
            this.textBoxMuDpG.Size = new System.Drawing.Size(84, 22);
            this.textBoxMuDpG.TabIndex = 102;
            this.textBoxMuDpG.TextChanged += new System.EventHandler(this.textBoxMuDpG_TextChanged);
            this.textBoxMuDpG.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxMuDpG_KeyDown);
            // 
            // textBoxPri
            // 
            this.textBoxPri.Location = new System.Drawing.Point(339, 176);
            this.textBoxPri.Name = "textBoxPri";
            this.textBoxPri.Size = new System.Drawing.Size(84, 22);
            this.textBoxPri.TabIndex = 105;
            this.textBoxPri.TextChanged += new System.EventHandler(this.textBoxPri_TextChanged);
            this.textBoxPri.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPri_KeyDown);
            // 
            // textBoxXZCIn
            // 
            this.textBoxXZCIn.Location = new System.Drawing.Point(240, 424);
            this.textBoxXZCIn.Name = "textBoxXZCIn";
            this.textBoxXZCIn.Size = new System.Drawing.Size(232, 22);
            this.textBoxXZCIn.TabIndex = 128;
            this.textBoxXZCIn.TextChanged += new System.EventHandler(this.textBoxXZCIn_TextChanged);
            this.textBoxXZCIn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxXZCIn_KeyDown);
            // 
            // textBoxXZLOut
            // 
            this.textBoxXZLOut.Location = new System.Drawing.Point(240, 464);
            this.textBoxXZLOut.Name = "textBoxXZLOut";
            this.textBoxXZLOut.Size = new System.Drawing.Size(232, 22);
            this.textBoxXZLOut.TabIndex = 129;
            this.textBoxXZLOut.TextChanged += new System.EventHandler(this.textBoxXZLOut_TextChanged);
            this.textBoxXZLOut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxXZLOut_KeyDown);
            // 
            // textBoxXZNIn
            // 
            this.textBoxXZNIn.Location = new System.Drawing.Point(240, 504);
            this.textBoxXZNIn.Name = "textBoxXZNIn";
            this.textBoxXZNIn.Size = new System.Drawing.Size(232, 22);
            this.textBoxXZNIn.TabIndex = 130;
            this.textBoxXZNIn.TextChanged += new System.EventHandler(this.textBoxXZNIn_TextChanged);
            this.textBoxXZNIn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxXZNIn_KeyDown);
            // 
            // textBoxXZNOut
            // 
            this.textBoxXZNOut.Location = new System.Drawing.Point(240, 544);
            this.textBoxXZNOut.Name = "textBoxXZNOut";
            this.textBoxXZNOut.Size = new System.Drawing.Size(232, 22);
            this.textBoxXZNOut.TabIndex = 131;
            this.textBoxXZNOut.TextChanged += new System.EventHandler(this.textBoxXZNOut_TextChanged);
            this.textBoxXZNOut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxXZNOut_KeyDown);
            // 
            // timerConfig
            // 
            this.timerConfig.Enabled = true;
            this.timerConfig.Interval = 500;
            this.timerConfig.Tick += new System.EventHandler(this.timerConfig_Tick);
            // 
            // ConfigForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 15);
            this.ClientSize = new System.Drawing.Size(679, 606);
            this.Controls.Add(this.buttonPri);
            this.Controls.Add(this.textBoxPri);
            this.Controls.Add(this.labelPri);
            this.Controls.Add(this.labelForceFHT);
            this.Controls.Add(this.labelAllowFHT);
            this.Controls.Add(this.buttonForceFHT);
            this.Controls.Add(this.buttonAllowFHT);
            this.Controls.Add(this.buttonDegMode);
            this.Controls.Add(this.buttonFRound);
            this.Controls.Add(this.buttonScieN);
            this.Controls.Add(this.labelDegMode);
            this.Controls.Add(this.labelFRound);
            this.Controls.Add(this.labelScieN);
            this.Controls.Add(this.buttonFTn);
            this.Controls.Add(this.textBoxFTn);
            this.Controls.Add(this.textBoxFMC);
            this.Controls.Add(this.textBoxXZNOut);
            this.Controls.Add(this.textBoxXZNIn);
            this.Controls.Add(this.textBoxXZLOut);
            this.Controls.Add(this.textBoxXZCIn);
            this.Controls.Add(this.textBoxBaseO);
            this.Controls.Add(this.textBoxBaseI);
            this.Controls.Add(this.textBoxMuDpG);
            this.Controls.Add(this.textBoxMaxDis);
            this.Controls.Add(this.textBoxMMax);
            this.Controls.Add(this.labelFTn);
            this.Controls.Add(this.buttonFMC);
            this.Controls.Add(this.labelFMC);
            this.Controls.Add(this.labelSelectedFile);
            this.Controls.Add(this.buttonSelectFile);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonChangeDir);
            this.Controls.Add(this.buttonRestoreConfig);
            this.Controls.Add(this.buttonSaveConfig);
            this.Controls.Add(this.buttonXZNOut);
            this.Controls.Add(this.buttonXZNIn);
            this.Controls.Add(this.buttonXZLOut);
            this.Controls.Add(this.buttonXZCIn);
            this.Controls.Add(this.buttonLog);
            this.Controls.Add(this.buttonQuiet);
            this.Controls.Add(this.buttonSaveTop);
            this.Controls.Add(this.buttonAutoD);
            this.Controls.Add(this.buttonDiagOn);
            this.Controls.Add(this.buttonBaseO);
            this.Controls.Add(this.buttonBaseI);
            this.Controls.Add(this.buttonMuDpG);
            this.Controls.Add(this.buttonMaxDis);
            this.Controls.Add(this.buttonMMax);
            this.Controls.Add(this.listBoxFile);
            this.Controls.Add(this.richTextBoxFMB);
            this.Controls.Add(this.labelLogName);
            this.Controls.Add(this.labelFMB);
            this.Controls.Add(this.labelXZNOut);
            this.Controls.Add(this.labelXZNIn);
            this.Controls.Add(this.labelXZLOut);
            this.Controls.Add(this.labelXZCIn);
            this.Controls.Add(this.labelFilePath);
            this.Controls.Add(this.labelHomeDir);
            this.Controls.Add(this.labelLog);
            this.Controls.Add(this.labelQuiet);
            this.Controls.Add(this.labelSaveTop);
            this.Controls.Add(this.labelAutoD);
            this.Controls.Add(this.labelDiagOn);
            this.Controls.Add(this.labelBaseO);
            this.Controls.Add(this.labelBaseI);
            this.Controls.Add(this.labelMuDpG);
            this.Controls.Add(this.labelMaxDis);
            this.Controls.Add(this.labelMMax);
            this.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConfigForm";
            this.Text = "ConfigForm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ConfigForm_Closing);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        /// <summary>
        /// Must be called once after construction to open the form. It sets the title and home
        /// directory label and fills every display before the first tick.
        /// </summary>
        public void Config()
        {
            // A second instance finds the flag already set and disposes itself straight away,
            // leaving the first form open. It does not clear the flag, because the first form
            // still owns it.
            if (Common.configUp == true)
            {
                Dispose(true);
                return;
            }
            // Set before any display work. Exit, Escape in textBoxMMax, the timer's close check
            // and the Closing event each clear it again.
            Common.configUp = true;
            this.Text = Global.title + " - Configuration";
            // The home directory label is written only here; the timer never refreshes it, so it
            // keeps the value Common.homeDir had when the form opened.
            labelHomeDir.Text = "Home Dir: " + Common.homeDir;

            // Runs the refresh at once, so the placeholder text is replaced without waiting for
            // the first 500 ms tick.
            timerConfig_Tick();
            DisplayFMB();
            textBoxMMax.Focus();
            GetFileNames();
        }
        /// <summary>
        /// Rebuilds listBoxFile from the process's current directory, not from Common.selectPath,
        /// so callers change the directory before calling it.
        /// </summary>
        private void GetFileNames()
        {
            try
            {
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(System.Environment.CurrentDirectory);

                // If clearing drops a selection, the index becomes -1. The selection handler
                // ignores -1, so Common.selectFile keeps its last value.
                listBoxFile.Items.Clear();

                // Follows the filter order set in buttonSelectFile: selectFilter 1 (or anything
                // below 2) lists *.XZ?, 2 lists *.txt, and 3 or more lists *.*.
                String fileSearch = "*.XZ?";
                if (Common.selectFilter==2) fileSearch = "*.txt";
                if (Common.selectFilter>2) fileSearch = "*.*";


                foreach (System.IO.FileInfo fileInfo in dirInfo.GetFiles(fileSearch))
                {
                    listBoxFile.Items.Add(fileInfo.Name);
                }
            }
            catch (Exception exception)
            {
                // The error is reported and not rethrown. Because the list was cleared first, a
                // failing directory read leaves it empty.
                Common.ReportError("GetFileNames:", exception.Message);
            }
        }

        #endregion

		/// <summary>
		/// Keeps the rule that forceFHT is on only while allowFHT is on: turning allow off also
		/// turns force off. Both buttons are redrawn because either flag may have changed.
		/// </summary>
		private void buttonAllowFHT_Click(System.Object sender, System.EventArgs e)
		{
			// FHT can be used.
			MultiID.allowFHT=(!MultiID.allowFHT);
			if(!MultiID.allowFHT)MultiID.forceFHT=false;
			DisplayAllowFHT();
			DisplayForceFHT();
		}	

		/// <summary>
		/// Flips the flag in Common and redraws only its own button.
		/// </summary>
		private void buttonAutoD_Click(System.Object sender, System.EventArgs e)
		{
			//turns Auto display on or off.
			Common.autoD = !Common.autoD;
			DisplayAutoD();
		}


		/// <summary>
		/// Event wrapper. The parameterless overload holds the work so that the Enter key and
		/// trailing-space handlers can reach it without event arguments.
		/// </summary>
		private void buttonBaseI_Click(System.Object sender, System.EventArgs e)// set input base.
		{
			// Change input Ibase.
			buttonBaseI_Click();
		}
		private void buttonBaseI_Click()
		{
			// An empty box means keep the current base. It is refilled with MultiID.baseI so the
			// parse below sees a number.
			if(textBoxBaseI.Text=="")
			{
				textBoxBaseI.Text = MultiID.baseI.ToString();
			}
			int tempInt = Convert.ToInt32(textBoxBaseI.Text);
			// Out-of-range values are not rejected but replaced: below 2 falls back to 10, and
			// above 36 is capped at 36. For example, 0 or 1 gives 10, 40 gives 36, and 16 stays
			// 16. TextChanged lets 0 and 1 through because it only checks for a non-negative
			// integer.
			if(tempInt<2)tempInt = 10;
			if(tempInt>36)tempInt = 36;

			MultiID.baseI= tempInt;
			DisplayBaseI();
			// Writing the stored value back shows what was actually kept after clamping. The caret
			// goes to the end so typing can continue.
			textBoxBaseI.Text = MultiID.baseI.ToString();
			textBoxBaseI.Focus();
			textBoxBaseI.SelectionStart = textBoxBaseI.Text.Length;
		}

		private void buttonBaseO_Click(System.Object sender, System.EventArgs e)// base out.
		{
			//This button sets the output base.
			buttonBaseO_Click();
		}
		/// <summary>
		/// Same parsing and clamping as the input base, applied to MultiID.baseO.
		/// </summary>
		private void buttonBaseO_Click()
		{
			if(textBoxBaseO.Text=="")
			{
				textBoxBaseO.Text = MultiID.baseO.ToString();
			}
			int tempInt = Convert.ToInt32(textBoxBaseO.Text);
			if(tempInt<2)tempInt = 10;
			if(tempInt>36)tempInt = 36;

			MultiID.baseO=tempInt;
			DisplayBaseO();
			textBoxBaseO.Text = MultiID.baseO.ToString();
			textBoxBaseO.Focus();
			textBoxBaseO.SelectionStart = textBoxBaseO.Text.Length;
			// Unlike the input-base handler, this one also rewrites the FMB box, so its text is
			// regenerated after the output base changes.
			DisplayFMB();
		}

		/// <summary>
		/// Seeds the folder dialog with the current directory. Whatever the dialog returns, its
		/// SelectedPath then becomes the process's current directory.
		/// </summary>
		private void buttonChangeDir_Click(System.Object sender, System.EventArgs e)
		{
			//Lets the user change to a different directory.
			folderBrowserDialogConfig.SelectedPath = System.Environment.CurrentDirectory;
			folderBrowserDialogConfig.Description  = Global.title + " - Select a file path";
			folderBrowserDialogConfig.ShowDialog();
			System.IO.Directory.SetCurrentDirectory(folderBrowserDialogConfig.SelectedPath);
			// selectPath is read back from the current directory that was just set, and the file
			// list is rebuilt from that folder.
			Common.selectPath = System.Environment.CurrentDirectory;
			GetFileNames();
		}


		private void buttonDegMode_Click(System.Object sender, System.EventArgs e)
		{
			//Changes trig functions from/to degree mode.
			Calc.degMode = !Calc.degMode;
			DisplayDegMode();
		}

		/// <summary>
		/// Each press moves one step through four states: off, then timeIt, then timeIt with
		/// diagOn, then all three with debug. The next press clears them all.
		/// </summary>
		private void buttonDiagOn_Click(System.Object sender, System.EventArgs e)
		{
			//Turns off/on diagnostic mode.
			if(!MultiID.timeIt)
			{
				MultiID.timeIt = true;
			}
			else 
			{
				if(!MultiID.diagOn)
				{
					MultiID.diagOn = true;
				}
				else
				{
					if(!MultiID.debug)
					{
						MultiID.debug = true;
					}
					else
					{
						MultiID.debug = false;
						MultiID.diagOn = false;
						// All three flags are cleared together, so the cycle restarts at Is Off.
						MultiID.timeIt = false;
					}
				}
			}
			// DisplayDiagOn names the highest flag set, checking debug before diagOn before
			// timeIt.
			DisplayDiagOn();
		}

		/// <summary>
		/// Clears Common.configUp itself before disposing, as every other closing path in this form
		/// does.
		/// </summary>
		private void buttonExit_Click(System.Object sender, System.EventArgs e)
		{
			//Closes the Configuration Form.
			Common.configUp=false;
			Dispose(true);
		}

		private void buttonFMC_Click(System.Object sender, System.EventArgs e)
		{
			//Set maximum number of internal calculation digits used.
			//Constant used by MultiAD.cs can only change in multiples of
			//MultiID.muDMax (10000): 1609 would change to 10000.
			buttonFMC_Click();
		}
		/// <summary>
		/// Stores Calc.fMC as a count of MultiID.muDMax-sized blocks, while the box and label show
		/// digits, which is that count times muDMax.
		/// </summary>
		private void buttonFMC_Click()
		{
			// The previous block count is kept so the code can tell below whether the setting grew
			// or shrank.
			int old_fMC = Calc.fMC;
			if(textBoxFMC.Text=="")
			{
				// An empty box is refilled with the current value in digits, so pressing the
				// button with nothing typed rewrites the same count.
				textBoxFMC.Text = (Calc.fMC * MultiID.muDMax).ToString();
			}
			double temp = Convert.ToDouble(textBoxFMC.Text);
			//round up to next multiple of MultiID.muDMax
			temp = (1d + Math.Floor((temp - 1d) / MultiID.muDMax));
			// Worked with a muDMax of 10000: 10000 gives 1+floor(9999/10000)=1, 10001 gives 2, and
			// 0 gives 1+floor(-0.0001)=0. A zero entry therefore stores an fMC of 0.
			Calc.fMC = (int) temp;
			// XPCalLst.CheckNMax runs on the newly stored count before the list follow-up below.
			XPCalLst.CheckNMax();
			// Which follow-up runs depends on direction: a smaller count calls Calc.ListSetM, a
			// larger one calls XPCalLst.YankCon, and an unchanged count calls neither.
			if(Calc.fMC < old_fMC)Calc.ListSetM();
			if(Calc.fMC > old_fMC)XPCalLst.YankCon();
			DisplayFMC();
			// The FTn label is redrawn too, so it shows whatever MultiFD.fTn holds after
			// CheckNMax.
			DisplayFTn();
			textBoxFMC.Text = (Calc.fMC * MultiID.muDMax).ToString();
			textBoxFMC.Focus();
			textBoxFMC.SelectionStart = textBoxFMC.Text.Length;
		}

		/// <summary>
		/// This is the other half of the rule in buttonAllowFHT_Click: turning force on also turns
		/// allow on, so force is never on while allow is off.
		/// </summary>
		private void buttonForceFHT_Click(System.Object sender, System.EventArgs e)
		{
			//Make every * and / try to use FHT
			MultiID.forceFHT=(!MultiID.forceFHT);
			if(MultiID.forceFHT)MultiID.allowFHT=true;
			DisplayAllowFHT();
			DisplayForceFHT();
		}

		private void buttonFRound_Click(System.Object sender, System.EventArgs e)
		{
			//Changes private variable MultiFD.fRound, the rounding mode.
			//MultiFD.fRound = 0 means truncate, anything else means round
			//the number to nearest number to be displayed.
			if(MultiFD.fRound==0)
			{
				// Any nonzero fRound means rounding is on. Half of MultiID.baseM is stored, and
				// DisplayFRound only tests against 0.
				MultiFD.fRound = MultiID.baseM/2;
			}
			else
			{
				MultiFD.fRound = 0;
			}
			// DisplayFRound tests only against 0, so the label follows whichever branch ran above.
			DisplayFRound();
		}

		private void buttonFTn_Click(System.Object sender, System.EventArgs e)
		{
			//Resets the digits to truncate in* display* to fTn
			//Constant used by MultiAD.cs can only change in multiples of
			//MultiID.muDMax (10000): 1609 would change to 10000.
			buttonFTn_Click();
		}
		/// <summary>
		/// Uses the same block rounding as buttonFMC_Click. For example, with muDMax 10000,
		/// entering 25000 gives 1+floor(24999/10000)=3 blocks, shown as 30000. Only CheckNMax
		/// follows; no list adjustment is made.
		/// </summary>
		private void buttonFTn_Click()
		{
			if(textBoxFTn.Text=="")
			{
				textBoxFTn.Text = (MultiFD.fTn * MultiID.muDMax).ToString();
			}
			double temp = Convert.ToDouble(textBoxFTn.Text);
			//round up to next multiple of MultiID.muDMax
			temp = (1d + Math.Floor((temp - 1d) / MultiID.muDMax));
			MultiFD.fTn = (int) temp;
			XPCalLst.CheckNMax();
			DisplayFTn();
			// The box is rewritten in whole blocks, so what the user typed is replaced by the
			// rounded-up digit count.
			textBoxFTn.Text = (MultiFD.fTn * MultiID.muDMax).ToString();
			textBoxFTn.Focus();
			textBoxFTn.SelectionStart = textBoxFTn.Text.Length;
		}

		private void buttonLog_Click(System.Object sender, System.EventArgs e)// log
		{
			//logging is very important for figuring out what went wrong;
			//It's almost a must to have it on while in production runs.
			Common.ToggleLogg();
			// DisplayLog reads MultiID.logg, so it shows whatever Common.ToggleLogg left there.
			// The log-name label is refreshed only by the next timer tick.
			DisplayLog();
			buttonLog.Focus();
		}
	
		private void buttonMaxDis_Click(System.Object sender, System.EventArgs e)
		{
			//Set the maximum number of digits to be displayed.
			buttonMaxDis_Click();
		}
		/// <summary>
		/// Unlike MMax, FMC and FTn, this value is stored as a plain digit count, not in blocks.
		/// </summary>
		private void buttonMaxDis_Click()
		{
			if(textBoxMaxDis.Text=="")
			{
				textBoxMaxDis.Text = MultiID.maxDis.ToString();
			}
			int tempInt = Convert.ToInt32(textBoxMaxDis.Text);
			// Clamped to the range 14 to Common.nMax times MultiID.muDMax. For example, 5 becomes
			// 14, and anything above the upper bound is set to that bound.
			if(tempInt<14)tempInt = 14;
			if(tempInt>(Common.nMax*MultiID.muDMax)) tempInt=(Common.nMax*MultiID.muDMax);

			MultiID.maxDis = tempInt;
			DisplayMaxDis();
			textBoxMaxDis.Text = MultiID.maxDis.ToString();
			textBoxMaxDis.Focus();
			textBoxMaxDis.SelectionStart = textBoxMaxDis.Text.Length;
		}

		private void buttonMMax_Click(System.Object sender, System.EventArgs e)
		{
			//Set maximum number of digits in a single variable (entered by user,
			//and from file). Constant used by MultiAD.cs can only change in multiples of
			//MultiID.muDMax (10000): 1609 would change to 10000.
			buttonMMax_Click();
		}
		/// <summary>
		/// Stores MultiID.mMax in blocks of muDMax, using the same rounding as buttonFMC_Click.
		/// </summary>
		private void buttonMMax_Click()
		{
			if(textBoxMMax.Text=="")
			{
				textBoxMMax.Text = (MultiID.mMax * MultiID.muDMax).ToString();
			}
			double temp = Convert.ToDouble(textBoxMMax.Text);
			//round up to next multiple of MultiID.muDMax
			temp = (1d + Math.Floor((temp - 1d) / MultiID.muDMax));
			MultiID.mMax = (int) temp;
			// CheckNMax runs on the new mMax, and then the FMC and FTn labels are redrawn as well,
			// so all three show the values left after that check.
			XPCalLst.CheckNMax();
			DisplayMMax();
			DisplayFMC();
			DisplayFTn();
			textBoxMMax.Text = (MultiID.mMax * MultiID.muDMax).ToString();
			textBoxMMax.Focus();
			textBoxMMax.SelectionStart = textBoxMMax.Text.Length;
		}

		private void buttonMuDpG_Click(System.Object sender, System.EventArgs e)
		{
			//Set MultiID.muDpG, the number of digits per group in the display.
			buttonMuDpG_Click();
		}
		/// <summary>
		/// Stores the raw digit count per display group, clamped between 0 and Common.nMax times
		/// MultiID.muDMax.
		/// </summary>
		private void buttonMuDpG_Click()
		{
			if(textBoxMuDpG.Text=="")
			{
				textBoxMuDpG.Text = MultiID.muDpG.ToString();
			}
			int tempInt = Convert.ToInt32(textBoxMuDpG.Text);
			if(tempInt<0)tempInt = 0;
			if(tempInt>(Common.nMax*MultiID.muDMax)) tempInt=(Common.nMax*MultiID.muDMax);

			MultiID.muDpG = tempInt;
			DisplayMuDpG();
			textBoxMuDpG.Text = MultiID.muDpG.ToString();
			textBoxMuDpG.Focus();
			textBoxMuDpG.SelectionStart = textBoxMuDpG.Text.Length;
		}
		private void buttonPri_Click(System.Object sender, System.EventArgs e)
		{
			buttonPri_Click();
		}
		/// <summary>
		/// Unlike the other numeric settings, no range check happens here: the integer goes
		/// straight to Common.SetPriority.
		/// </summary>
		private void buttonPri_Click()
		{
			if(textBoxPri.Text=="")
			{
				textBoxPri.Text = Common.pri.ToString();
			}
			Common.SetPriority(Convert.ToInt32(textBoxPri.Text));
			// The box is refilled from Common.pri, so it shows the value SetPriority actually
			// kept, not necessarily what was typed.
			textBoxPri.Text = Common.pri.ToString();
			DisplayPri();
			textBoxPri.Focus();
			textBoxPri.SelectionStart = textBoxPri.Text.Length;
		}


		private void buttonQuiet_Click(System.Object sender, System.EventArgs e)
		{
			//Quiet or talkative mode.
			Common.quiet = (!Common.quiet);
			DisplayQuiet();
		}

		private void buttonRestoreConfig_Click(System.Object sender, System.EventArgs e)
		{
			//Restores config from xzInfo.txt
			Common.DoubleSpace();
			// Returns at once while another operation holds Common.running, as Save does.
			// Common.running stays true while the config is read, so the TextChanged checks that
			// test it do nothing until it is cleared.
			if(Common.running)
			{
				return;
			}
			Common.running=true;
			// Both config buttons are disabled while the read runs and are re-enabled before
			// Common.running is released.
			buttonRestoreConfig.Enabled=false;
			buttonSaveConfig.Enabled=false;
			
			Calc.CalReadConfig();
			// The FMB box is redrawn after the read so it shows the value just loaded.
			DisplayFMB();
			buttonRestoreConfig.Enabled=true;
			buttonSaveConfig.Enabled=true;
			Common.running=false;
			RunForm.FocusBothUs();
			buttonRestoreConfig.Focus();
		}

		private void buttonSaveConfig_Click(System.Object sender, System.EventArgs e)
		{
			//Saves config to xzInfo.txt
			Common.DoubleSpace();
			// Uses the same Common.running guard as Restore, so a save started during another
			// operation returns at once.
			if(Common.running)
			{
				return;
			}
			Common.running = true;
			buttonRestoreConfig.Enabled=false;
			buttonSaveConfig.Enabled=false;
			// Here the FMB box is redrawn before Calc.CalWriteConfig, whereas Restore redraws it
			// after reading.
			DisplayFMB();
			Calc.CalWriteConfig();
			buttonRestoreConfig.Enabled=true;
			buttonSaveConfig.Enabled=true;
			Common.running=false;
			RunForm.FocusBothUs();
			buttonSaveConfig.Focus();

		}

		private void buttonSaveTop_Click(System.Object sender, System.EventArgs e)
		{
			//Toggles LastTopTop mode on and off.
			Common.saveTop = (!Common.saveTop);
			DisplaySaveTop();
		}

		private void buttonScieN_Click(System.Object sender, System.EventArgs e)
		{
			//Changes scientific notation mode.
			MultiFD.scieN = (!MultiFD.scieN);
			DisplayScieN();
		}

		/// <summary>
		/// Opens the system file dialog in the current directory. On OK it splits the chosen path
		/// into Common.selectPath and Common.selectFile and moves the current directory there.
		/// </summary>
		private void buttonSelectFile_Click(System.Object sender, System.EventArgs e)
		{
			//A system type user selects a directory / type of file.
			string tempString = System.Environment.CurrentDirectory.ToString();
			// Reset clears the title, filter and names left from the previous use before the
			// dialog is configured again.
			openFileDialogConfig.Reset();
			openFileDialogConfig.InitialDirectory = tempString;
			openFileDialogConfig.Filter = "XZCalc files (*.XZ?)|*.XZ?|txt files (*.txt)|*.txt|All files(*.*)|*.*";
			// FilterIndex is 1-based and follows the filter string order, the same order
			// GetFileNames uses to build its search pattern.
			openFileDialogConfig.FilterIndex = Common.selectFilter;
			openFileDialogConfig.RestoreDirectory = false; 
			openFileDialogConfig.Title  = Global.title + " - Select a file";
			if (openFileDialogConfig.ShowDialog() == DialogResult.OK)
			{
				tempString = openFileDialogConfig.FileName.ToString();

				// FileName is a full path, so the last directory separator splits folder from name.
				// "dir\b.XZC" on Windows, "dir/b.XZC" elsewhere, gives selectPath "dir" and selectFile "b.XZC".
				int pos = tempString.LastIndexOf(System.IO.Path.DirectorySeparatorChar);

				Common.selectPath = tempString.Substring(0,pos);
				Common.selectFile = tempString.Substring(pos+1);

				// The current directory follows the chosen file's folder, so the rebuilt list and
				// the File path label on the next tick show that folder.
				System.IO.Directory.SetCurrentDirectory(Common.selectPath);
				labelSelectedFile.Text = "Selected file: " + Common.selectFile;
			}
			// Stored even when the dialog is cancelled, so a filter chosen in the dialog still
			// applies to the list.
			Common.selectFilter = openFileDialogConfig.FilterIndex;
			GetFileNames();
		}

		private void buttonXZCIn_Click(System.Object sender, System.EventArgs e)
		{
			//Change the xzCIn variable to point to file named in textBoxXZCIn,
			//or if textBoxXZCIn is "" it points to the selected .xp?/.txt file.
			//Calls FixFName for correct file extension,
			//CalFileNm to add or change the .XZN file name.
			buttonXZCIn_Click();
		}
		/// <summary>
		/// Applies a non-empty box: Common.FixFName adjusts the name with the XZC extension, and
		/// XPCalLst.CalFileNm updates Calc.xZCIn by reference. An empty box is only filled in, and
		/// nothing changes.
		/// </summary>
		private void buttonXZCIn_Click()
		{
			Common.DoubleSpace();
			string tempString = textBoxXZCIn.Text;
			if(tempString!="")
			{
				Common.FixFName(ref tempString, "XZC");
				textBoxXZCIn.Text = tempString;
				// A leading double quote is prepended only to the copy passed to CalFileNm; the
				// text box keeps the name without it.
				tempString = "\"" + tempString;
				XPCalLst.CalFileNm("XZCIn", ref tempString, ref Calc.xZCIn);
			}
			else
			{
				// With the box empty, the box is filled from the list selection if there is one.
				// Otherwise it is filled from the current setting when Calc.xZCIn is nonzero, and
				// when both are absent it stays empty.
				if(Common.selectFile=="")
				{
					if(Calc.xZCIn!=0)
					{
						// Drops the first six characters of the stored name; the XZLOut and XZNOut
						// handlers drop seven. In each case the count is one more than the length
						// of the name passed to CalFileNm.
						textBoxXZCIn.Text=Common.nList[Calc.xZCIn].Nm.Substring(6);
					}
				}
				else
				{
					// This only fills the box. Calc.xZCIn stays unchanged until the button is
					// pressed again with the filled box, which then takes the first branch.
					textBoxXZCIn.Text=Common.selectFile;
				}
			}
			DisplayXZCIn();
			RunForm.FocusBothUs();
			textBoxXZCIn.Focus();
			textBoxXZCIn.SelectionStart = textBoxXZCIn.Text.Length;
		}

		private void buttonXZLOut_Click(System.Object sender, System.EventArgs e)
		{
			//Change the xzLOut variable to point to file named in textBoxXZLOut,
			//or if textBoxXZLOut is "" it points to the selected .xp?/.txt file.
			//Calls FixFName for correct file extension,
			//CalFileNm to add or change the .XZN file name.
			buttonXZLOut_Click();
		}
		/// <summary>
		/// Same two-step flow as buttonXZCIn_Click, but using the XZL extension and Calc.xZLOut.
		/// </summary>
		private void buttonXZLOut_Click()
		{
			Common.DoubleSpace();
			string tempString = textBoxXZLOut.Text;
			if(tempString!="")
			{
				Common.FixFName(ref tempString, "XZL");
				textBoxXZLOut.Text = tempString;
				tempString = "\"" + tempString;
				XPCalLst.CalFileNm("XZLOut", ref tempString, ref Calc.xZLOut);
			}
			else
			{
				if(Common.selectFile=="")
				{
					if(Calc.xZLOut!=0)
					{
						// Seven characters are dropped here, against six for XZCIn and XZNIn.
						textBoxXZLOut.Text=Common.nList[Calc.xZLOut].Nm.Substring(7);
					}
				}
				else
				{
					textBoxXZLOut.Text=Common.selectFile;
				}
			}
			DisplayXZLOut();
			RunForm.FocusBothUs();
			textBoxXZLOut.Focus();
			textBoxXZLOut.SelectionStart = textBoxXZLOut.Text.Length;
		}

		private void buttonXZNIn_Click(System.Object sender, System.EventArgs e)
		{
			//Change the xzNIn variable to point to file named in textBoxXZNIn,
			//or if textBoxXZNIn is "" it points to the selected .xp?/.txt file.
			//Calls FixFName for correct file extension,
			//CalFileNm to add or change the .XZN file name.
			buttonXZNIn_Click();
		}
		/// <summary>
		/// Same flow as buttonXZCIn_Click, but using the XZN extension and Calc.xZNIn.
		/// </summary>
		private void buttonXZNIn_Click()
		{
			Common.DoubleSpace();
			string tempString = textBoxXZNIn.Text;
			if(tempString!="")
			{
				Common.FixFName(ref tempString, "XZN");
				textBoxXZNIn.Text = tempString;
				tempString = "\"" + tempString;
				XPCalLst.CalFileNm("XZNIn", ref tempString, ref Calc.xZNIn);
			}
			else
			{
				if(Common.selectFile=="")
				{
					if(Calc.xZNIn!=0)
					{
						textBoxXZNIn.Text=Common.nList[Calc.xZNIn].Nm.Substring(6);
					}
				}
				else
				{
					textBoxXZNIn.Text=Common.selectFile;
				}
			}
			DisplayXZNIn();
			RunForm.FocusBothUs();
			textBoxXZNIn.Focus();
			textBoxXZNIn.SelectionStart = textBoxXZNIn.Text.Length;
		}
		
		private void buttonXZNOut_Click(System.Object sender, System.EventArgs e)
		{
			//Change the xzNOut variable to point to file named in textBoxXZNOut,
			//or if textBoxXZNOut is "" it points to the selected .xp?/.txt file.
			//Calls FixFName for correct file extension,
			//CalFileNm to add or change the .XZN file name.
			buttonXZNOut_Click();
		}
		/// <summary>
		/// Same flow as buttonXZLOut_Click, but using the XZN extension and Calc.xZNOut; it also
		/// drops seven characters when filling from the current setting.
		/// </summary>
		private void buttonXZNOut_Click()
		{
			Common.DoubleSpace();
			string tempString = textBoxXZNOut.Text;
			if(tempString!="")
			{
				Common.FixFName(ref tempString, "XZN");
				textBoxXZNOut.Text = tempString;
				tempString = "\"" + tempString;
				XPCalLst.CalFileNm("XZNOut", ref tempString, ref Calc.xZNOut);
			}
			else
			{
				if(Common.selectFile=="")
				{
					if(Calc.xZNOut!=0)
					{
						textBoxXZNOut.Text=Common.nList[Calc.xZNOut].Nm.Substring(7);
					}
				}
				else
				{
					textBoxXZNOut.Text=Common.selectFile;
				}
			}
			DisplayXZNOut();
			RunForm.FocusBothUs();
			textBoxXZNOut.Focus();
			textBoxXZNOut.SelectionStart = textBoxXZNOut.Text.Length;
		}

		private void DisplayAllowFHT()
		{
			if(MultiID.allowFHT)
			{
				buttonAllowFHT.Text = "On";
			}
			else
			{
				buttonAllowFHT.Text = "Off";
			}
		}

		private void DisplayAutoD()
		{
			if(Common.autoD)
			{
				buttonAutoD.Text="Is On";
			}
			else
			{
				buttonAutoD.Text="Is Off";
			}
		}

		/// <summary>
		/// Builds the base label from MultiID.baseI and the highest digit that MultiID.MaxDig
		/// returns for that base.
		/// </summary>
		private void DisplayBaseI()
		{
			string maxDigI = "";
			string spaces = "";
			if(MultiID.baseI<10)
			{
				// A single-digit base gets one padding space, so "Input base =  8" and "Input base
				// = 16" keep the same width.
				spaces=" ";
			}
			string baseIString = MultiID.baseI.ToString();
			maxDigI = MultiID.MaxDig(MultiID.baseI);

			labelBaseI.Text = "Input base = " + spaces + baseIString +
				" (max digit = " + maxDigI + ")";		
		}

		/// <summary>
		/// Same layout as DisplayBaseI, but for the output base.
		/// </summary>
		private void DisplayBaseO()
		{
			string maxDigO = "";
			string spaces = "";
			if(MultiID.baseO<10)
			{
				spaces=" ";
			}
			string baseOString = MultiID.baseO.ToString();
			maxDigO = MultiID.MaxDig(MultiID.baseO);

			labelBaseO.Text = "Output base = " + spaces + baseOString +
				" (max digit = " + maxDigO + ")";		
		}

		private void DisplayDegMode()
		{
			//turns degree mode on or off.
			if(Calc.degMode)
			{
				buttonDegMode.Text="Is On";
			}
			else
			{
				buttonDegMode.Text="Is Off";
			}
		}

		/// <summary>
		/// Checks the flags from highest to lowest, so when debug is set the button reads Debug
		/// even though diagOn and timeIt are also set.
		/// </summary>
		private void DisplayDiagOn()
		{
			//diag, debug.
			if(MultiID.debug)
			{
				buttonDiagOn.Text="Debug";
			}
			else if(MultiID.diagOn)
			{
				buttonDiagOn.Text="Diag";
			}
			else if(MultiID.timeIt)
			{
				buttonDiagOn.Text="Time";
			}
			else
			{
				buttonDiagOn.Text="Is Off";
			}				
		}

		private void DisplayForceFHT()
		{
			if(MultiID.forceFHT)
			{
				buttonForceFHT.Text = "On";
			}
			else
			{
				buttonForceFHT.Text = "Off";
			}
		}

		private void DisplayFMB()
		{
			//Display FMB, looked up in the variable list.
			int temp;
			// Common.LFind returns 0 in temp when no FMB entry is found; otherwise temp indexes
			// Common.nList.
			Common.LFind("FMB",out temp);
			if(temp==0)
			{
				richTextBoxFMB.Text="<Not set, use % to set it.>";
				return;
			}
			int j;
			j = 0;
			// The box is cleared first because Calc.WriteNV writes into it, starting from a
			// counter j of 0 passed by reference.
			richTextBoxFMB.Text="";

			Calc.WriteNV(richTextBoxFMB,null,Common.nList[temp],ref j, 54);
		}

		private void DisplayFMC()
		{
			// The label shows digits, not blocks. For example, an fMC of 3 with a muDMax of 10000
			// shows 30000.
			labelFMC.Text = "Decimal digits in mantissa = " +
				(Calc.fMC * MultiID.muDMax);
		}

		private void DisplayFRound()
		{
			//Fround mode, 0 or not, be careful how to label this.
			if(MultiFD.fRound==0)
			{
				buttonFRound.Text = "Is Off";
			}
			else
			{
				buttonFRound.Text = "Is On";
			}
				
		}

		private void DisplayFTn()
		{
			labelFTn.Text = "Digits to truncate in display = " +
				(MultiFD.fTn * MultiID.muDMax);
		}

		private void DisplayLog()
		{
			//Show if logging is on.
			if(MultiID.logg)
			{
				buttonLog.Text = "Is On";
			}
			else
			{
				buttonLog.Text = "Is Off";
			}
		}

		/// <summary>
		/// The label is empty while logging is off; while it is on, it shows Common.logFile.
		/// </summary>
		private void DisplayLogName()
		{
			//Logging file name
			if(MultiID.logg)
			{
				labelLogName.Text ="To log file: "+ Common.logFile;
			}
			else
			{
				labelLogName.Text="";
			}
		}

		private void DisplayMaxDis()
		{
			// Max digits in Display.
			labelMaxDis.Text = "Max digits in display = " +
				MultiID.maxDis;
		}

		private void DisplayMMax()
		{
			//Max digits allowed in one number.
			labelMMax.Text = "Max decimal digits allowed = " +
				(MultiID.mMax * MultiID.muDMax);
		}

		private void DisplayMuDpG()
		{
			labelMuDpG.Text = "Digits per group in display = " +
				(MultiID.muDpG);
		}

		private void DisplayPri()
		{
			//Execution priority.
			labelPri.Text="Execution Priority [-2, 2] = " + Common.pri;
		}

		private void DisplayQuiet()
		{
			//Quiet mode.
			if(Common.quiet)
			{
				buttonQuiet.Text="Is On";
			}
			else
			{
				buttonQuiet.Text="Is Off";
			}				
		}

		private void DisplaySaveTop()
		{
			//Show LastTopTop mode.
			if(Common.saveTop)
			{
				buttonSaveTop.Text="Is On";
			}
			else
			{
				buttonSaveTop.Text="Is Off";
			}
		}

		private void DisplayScieN()
		{
			//scientific primary mode. 
			if(MultiFD.scieN)
			{
				buttonScieN.Text="Is On";
			}
			else
			{
				buttonScieN.Text="Is Off";
			}
		}

		/// <summary>
		/// Reads Common.nList at the current index, which is 0 when the setting has never been
		/// assigned. An empty name is replaced by a Not set placeholder.
		/// </summary>
		private void DisplayXZCIn()
		{
			// lookup current setting and display.
			string tempStr = Common.nList[Calc.xZCIn].Nm;
			if(tempStr =="")
			{
				tempStr = "XZCIn: <Not set>";
			}
			labelXZCIn.Text = "Calculator code file " + tempStr;
		}

		private void DisplayXZLOut()
		{
			string tempStr = Common.nList[Calc.xZLOut].Nm;
			if(tempStr =="")
			{
				tempStr = "XZLOut: <Not set>";
			}
			labelXZLOut.Text = "Output log file " + tempStr;
		}

		private void DisplayXZNIn()
		{
			string tempStr = Common.nList[Calc.xZNIn].Nm;
			if(tempStr =="")
			{
				tempStr = "XZNIn: <Not set>";
			}
			labelXZNIn.Text = "Input number file " + tempStr;
		}

		private void DisplayXZNOut()
		{
			string tempStr = Common.nList[Calc.xZNOut].Nm;
			if(tempStr =="")
			{
				tempStr = "XZNOut: <Not set>";
			}
			labelXZNOut.Text = "Output number file " + tempStr;
		}

		/// <summary>
		/// Records only the bare file name; the folder is whatever the current directory is.
		/// </summary>
		private void listBoxFile_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			//Chooses a file to be xZCIn/xZNIn/xZNOut/xZLOut.
			int item;
			item = listBoxFile.SelectedIndex;
			// An index of -1 means nothing is selected, for example after the list is cleared, and
			// Common.selectFile is left as it was.
			if(item<0)return;
			Common.selectFile = listBoxFile.Items[item].ToString();
		}

		/// <summary>
		/// Enter applies the box only when the button is enabled, so the keyboard obeys the same
		/// validity and Common.running locks as the mouse.
		/// </summary>
		private void textBoxBaseI_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonBaseI.Enabled)
				{
					buttonBaseI_Click();
				}
			}
		}

		/// <summary>
		/// Skipped while Common.running is set, so restore or other operations that rewrite the box
		/// do not trigger validation or auto-apply.
		/// </summary>
		private void textBoxBaseI_TextChanged(System.Object sender, System.EventArgs e)
		{
			//Checks if a valid number has been entered into textBoxBaseI,
			//If a space is entered clicks the change button automatically
			//If not it just makes button unavailable.
			if(Common.running==true)return;			
			int length;
			// Setting Text to a different string raises TextChanged again inside this call. When
			// leading spaces are removed, the nested pass validates the trimmed text.
			textBoxBaseI.Text = textBoxBaseI.Text.TrimStart(new char[]{' '});
			if(textBoxBaseI.Text=="")
			{
				buttonBaseI.Enabled=true;
				return;
			}
			string s;
			s=textBoxBaseI.Text;
			// Any non-negative integer enables the button; the click handler does the range
			// clamping. Non-integers and negatives disable it.
			if(Global.IsInt32(s))
			{
				int i;
				i=Convert.ToInt32(s);
				if(0 <= i)
				{
					buttonBaseI.Enabled=true;
				}
				else
				{
					buttonBaseI.Enabled=false;
				}
			}
			else
			{
				buttonBaseI.Enabled=false;
			}
			length = s.Length;
			if(length>0)
			{
				// A trailing space works as an apply key. For example, typing "16 " trims to "16",
				// the nested TextChanged re-checks "16", and then the click runs if the button is
				// enabled.
				if(s[length-1] == ' ')
				{
					textBoxBaseI.Text = textBoxBaseI.Text.Trim(new char[]{' '});
					textBoxBaseI.SelectionStart = textBoxBaseI.Text.Length;
					if(buttonBaseI.Enabled)
					{
						buttonBaseI_Click();
					}
				}
			}
		}
		private void textBoxBaseO_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonBaseO.Enabled)
				{
					buttonBaseO_Click();
				}
			}
		}

		/// <summary>
		/// Same checks and auto-apply as textBoxBaseI_TextChanged, applied to the output-base box.
		/// </summary>
		private void textBoxBaseO_TextChanged(System.Object sender, System.EventArgs e)
		{
			//Checks if a valid number has been entered into textBoxBaseO,
			//If a space is entered clicks the change button automatically
			//If not it just makes button unavailable.
			if(Common.running==true)return;			
			int length;
			textBoxBaseO.Text = textBoxBaseO.Text.TrimStart(new char[]{' '});
			if(textBoxBaseO.Text=="")
			{
				buttonBaseO.Enabled=true;
				return;
			}
			string s;
			s=textBoxBaseO.Text;
			if(Global.IsInt32(s))
			{
				int i;
				i=Convert.ToInt32(s);
				if(0 <= i)
				{
					buttonBaseO.Enabled=true;
				}
				else
				{
					buttonBaseO.Enabled=false;
				}
			}
			else
			{
				buttonBaseO.Enabled=false;
			}
			length = s.Length;
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxBaseO.Text = textBoxBaseO.Text.Trim(new char[]{' '});
					textBoxBaseO.SelectionStart = textBoxBaseO.Text.Length;
					if(buttonBaseO.Enabled)
					{
						buttonBaseO_Click();
					}
				}
			}
		}
		private void textBoxFMC_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonFMC.Enabled)
				{
					buttonFMC_Click();
				}
			}
		}

		/// <summary>
		/// The work sits in a parameterless overload so that timerConfig_Tick can re-run the check
		/// and set buttonFMC.Enabled from the box text after a run ends.
		/// </summary>
		private void textBoxFMC_TextChanged(System.Object sender, System.EventArgs e)
		{
			textBoxFMC_TextChanged();
		}
		/// <summary>
		/// Same steps as textBoxBaseI_TextChanged; a trailing space applies the value through
		/// buttonFMC_Click.
		/// </summary>
		private void textBoxFMC_TextChanged()
		{
			//Checks if a valid number has been entered into textBoxFMC,
			//If a space is entered clicks the change button automatically
			//If not it just makes button unavailable.
			if(Common.running==true)return;			
			int length;
			textBoxFMC.Text = textBoxFMC.Text.TrimStart(new char[]{' '});
			if(textBoxFMC.Text=="")
			{
				buttonFMC.Enabled=true;
				return;
			}
			string s;
			s=textBoxFMC.Text;
			if(Global.IsInt32(s))
			{
				int i;
				i=Convert.ToInt32(s);
				if(0 <= i)
				{
					buttonFMC.Enabled=true;
				}
				else
				{
					buttonFMC.Enabled=false;
				}
			}
			else
			{
				buttonFMC.Enabled=false;
			}
			length = s.Length;
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxFMC.Text = textBoxFMC.Text.Trim(new char[]{' '});
					textBoxFMC.SelectionStart = textBoxFMC.Text.Length;
					if(buttonFMC.Enabled)
					{
						buttonFMC_Click();
					}
				}
			}
		}
		private void textBoxFTn_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonFTn.Enabled)
				{
					buttonFTn_Click();
				}
			}
		}

		private void textBoxFTn_TextChanged(System.Object sender, System.EventArgs e)
		{
			textBoxFTn_TextChanged();
		}
		/// <summary>
		/// Has no Common.running guard, unlike the FMC and MMax checks, so this box still validates
		/// and auto-applies while a run is active. The timer does not lock buttonFTn either.
		/// </summary>
		private void textBoxFTn_TextChanged()
		{
			//Checks if a valid number has been entered into textBoxFTn,
			//If a space is entered clicks the change button automatically
			//If not it just makes button unavailable.
			int length;
			textBoxFTn.Text = textBoxFTn.Text.TrimStart(new char[]{' '});
			if(textBoxFTn.Text=="")
			{
				buttonFTn.Enabled=true;
				return;
			}
			string s;
			s=textBoxFTn.Text;
			if(Global.IsInt32(s))
			{
				int i;
				i=Convert.ToInt32(s);
				if(0 <= i)
				{
					buttonFTn.Enabled=true;
				}
				else
				{
					buttonFTn.Enabled=false;
				}
			}
			else
			{
				buttonFTn.Enabled=false;
			}
			length = s.Length;
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxFTn.Text = textBoxFTn.Text.Trim(new char[]{' '});
					textBoxFTn.SelectionStart = textBoxFTn.Text.Length;
					if(buttonFTn.Enabled)
					{
						buttonFTn_Click();
					}
				}
			}
		}
		private void textBoxMaxDis_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonMaxDis.Enabled)
				{
					buttonMaxDis_Click();
				}
			}
		}

		/// <summary>
		/// Also has no Common.running guard. Negatives disable the button, and buttonMaxDis_Click
		/// raises anything below 14.
		/// </summary>
		private void textBoxMaxDis_TextChanged(System.Object sender, System.EventArgs e)
		{
			//Checks if a valid number has been entered into textBoxMaxDis,
			//If a space is entered clicks the change button automatically
			//If not it just makes button unavailable.
			int length;
			textBoxMaxDis.Text = textBoxMaxDis.Text.TrimStart(new char[]{' '});
			if(textBoxMaxDis.Text=="")
			{
				buttonMaxDis.Enabled=true;
				return;
			}
			string s;
			s=textBoxMaxDis.Text;
			if(Global.IsInt32(s))
			{
				int i;
				i=Convert.ToInt32(s);
				if(0 <= i)
				{
					buttonMaxDis.Enabled=true;
				}
				else
				{
					buttonMaxDis.Enabled=false;
				}
			}
			else
			{
				buttonMaxDis.Enabled=false;
			}
			length = s.Length;
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxMaxDis.Text = textBoxMaxDis.Text.Trim(new char[]{' '});
					textBoxMaxDis.SelectionStart = textBoxMaxDis.Text.Length;
					if(buttonMaxDis.Enabled)
					{
						buttonMaxDis_Click();
					}
				}
			}
		}

		private void textBoxMMax_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonMMax.Enabled)
				{
					buttonMMax_Click();
				}
			}
			// Escape in this box closes the form the same way Exit does. Config gives this box the
			// focus when the form opens.
			if(e.KeyCode==Keys.Escape)
			{
				Common.configUp=false;
				Dispose(true);
			}
		}

		private void textBoxMMax_TextChanged(System.Object sender, System.EventArgs e)
		{
			textBoxMMax_TextChanged();
		}
		/// <summary>
		/// The timer also calls this after a run ends, which makes it decide whether buttonMMax is
		/// enabled again.
		/// </summary>
		private void textBoxMMax_TextChanged()
		{
			//Checks if a valid number has been entered into textBoxMMax,
			//If a space is entered clicks the change button automatically
			//If not it just makes button unavailable.
			if(Common.running==true)return;			
			int length;
			textBoxMMax.Text = textBoxMMax.Text.TrimStart(new char[]{' '});
			if(textBoxMMax.Text=="")
			{
				buttonMMax.Enabled=true;
				return;
			}
			string s;
			s=textBoxMMax.Text;
			if(Global.IsInt32(s))
			{
				int i;
				i=Convert.ToInt32(s);
				if(0 <= i)
				{
					buttonMMax.Enabled=true;
				}
				else
				{
					buttonMMax.Enabled=false;
				}
			}
			else
			{
				buttonMMax.Enabled=false;
			}
			length = s.Length;
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxMMax.Text = textBoxMMax.Text.Trim(new char[]{' '});
					textBoxMMax.SelectionStart = textBoxMMax.Text.Length;
					if(buttonMMax.Enabled)
					{
						buttonMMax_Click();
					}
				}
			}
		}

		private void textBoxMuDpG_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonMuDpG.Enabled)
				{
					buttonMuDpG_Click();
				}
			}
		}

		/// <summary>
		/// Also has no Common.running guard. A value of 0 is accepted here and by the clamp in
		/// buttonMuDpG_Click.
		/// </summary>
		private void textBoxMuDpG_TextChanged(System.Object sender, System.EventArgs e)
		{
			//Checks if a valid integer has been entered into textBoxMuDpG
			//If a space is entered clicks the change button automatically
			//If not it just makes button unavailable.
			int length;
			textBoxMuDpG.Text = textBoxMuDpG.Text.TrimStart(new char[]{' '});
			if(textBoxMuDpG.Text=="")
			{
				buttonMuDpG.Enabled=true;
				return;
			}
			string s;
			s=textBoxMuDpG.Text;
			if(Global.IsInt32(s))
			{
				int i;
				i=Convert.ToInt32(s);
				if(0 <= i)
				{
					buttonMuDpG.Enabled=true;
				}
				else
				{
					buttonMuDpG.Enabled=false;
				}
			}
			else
			{
				buttonMuDpG.Enabled=false;
			}
			length = s.Length;
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxMuDpG.Text = textBoxMuDpG.Text.Trim(new char[]{' '});
					textBoxMuDpG.SelectionStart = textBoxMuDpG.Text.Length;
					if(buttonMuDpG.Enabled)
					{
						buttonMuDpG_Click();
					}
				}
			}
		}
		private void textBoxPri_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonPri.Enabled)
				{
					buttonPri_Click();
				}
			}
		}

		private void textBoxPri_TextChanged(System.Object sender, System.EventArgs e)
		{
			textBoxPri_TextChanged();
		}

		/// <summary>
		/// Any Int32 enables the button, including negatives; the range is left to
		/// Common.SetPriority.
		/// </summary>
		private void textBoxPri_TextChanged()
		{
			//Checks if a valid number has been entered into textBoxPri,
			//If a space is entered clicks the change button automatically
			//If not it just makes button unavailable.
			int length;
			textBoxPri.Text = textBoxPri.Text.TrimStart(new char[]{' '});
			if(textBoxPri.Text=="")
			{
				buttonPri.Enabled=true;
				return;
			}
			string s;
			s=textBoxPri.Text;
			if(Global.IsInt32(s))
			{
				int i;
				buttonPri.Enabled=true;
				i=Convert.ToInt32(s);
			}
			else
			{
				buttonPri.Enabled=false;
			}
			length = s.Length;
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxPri.Text = textBoxPri.Text.Trim(new char[]{' '});
					textBoxPri.SelectionStart = textBoxPri.Text.Length;
					if(buttonPri.Enabled)
					{
						buttonPri_Click();
					}
				}
			}
		}
		private void textBoxXZCIn_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonXZCIn.Enabled)
				{
					buttonXZCIn_Click();
				}
			}
		}

		/// <summary>
		/// File names are not validated: the button is not disabled here, and only the timer locks
		/// it while Common.running is set. Trimming and trailing-space apply work as in the numeric
		/// boxes.
		/// </summary>
		private void textBoxXZCIn_TextChanged(System.Object sender, System.EventArgs e)
		{
			//Trims the file name entered into textBoxXZCIn,
			//If a space is entered clicks the change button automatically.
			if(Common.running==true)return;			
			int length;
			textBoxXZCIn.Text = textBoxXZCIn.Text.TrimStart(new char[]{' '});
			string s;
			s=textBoxXZCIn.Text;
			length = s.Length;
			// blank is OK, so buttonXZCIn.Enabled will always be true.
			if(length==0)
			{
				buttonXZCIn.Enabled=true;
				return;
			}
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxXZCIn.Text = textBoxXZCIn.Text.Trim(new char[]{' '});
					textBoxXZCIn.SelectionStart = textBoxXZCIn.Text.Length;
					if(buttonXZCIn.Enabled)
					{
						buttonXZCIn_Click();
					}
				}
			}
		}
		private void textBoxXZLOut_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonXZLOut.Enabled)
				{
					buttonXZLOut_Click();
				}
			}
		}

		/// <summary>
		/// Same trimming and trailing-space apply as textBoxXZCIn_TextChanged.
		/// </summary>
		private void textBoxXZLOut_TextChanged(System.Object sender, System.EventArgs e)
		{
			//Trims the file name entered into textBoxXZLOut,
			//If a space is entered clicks the change button automatically.
			if(Common.running==true)return;			
			int length;
			textBoxXZLOut.Text = textBoxXZLOut.Text.TrimStart(new char[]{' '});
			string s;
			s=textBoxXZLOut.Text;
			length = s.Length;
			// blank is OK, so buttonX.Enabled will always be true.
			if(length==0)
			{
				buttonXZLOut.Enabled=true;
				return;
			}
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxXZLOut.Text = textBoxXZLOut.Text.Trim(new char[]{' '});
					textBoxXZLOut.SelectionStart = textBoxXZLOut.Text.Length;
					if(buttonXZLOut.Enabled)
					{
						buttonXZLOut_Click();
					}
				}
			}
		}

		private void textBoxXZNIn_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonXZNIn.Enabled)
				{
					buttonXZNIn_Click();
				}
			}
		}

		/// <summary>
		/// Same trimming and trailing-space apply as textBoxXZCIn_TextChanged.
		/// </summary>
		private void textBoxXZNIn_TextChanged(System.Object sender, System.EventArgs e)
		{
			//Trims the file name entered into textBoxXZNIn,
			//If a space is entered clicks the change button automatically.
			if(Common.running==true)return;			
			int length;
			textBoxXZNIn.Text = textBoxXZNIn.Text.TrimStart(new char[]{' '});
			string s;
			s=textBoxXZNIn.Text;
			length = s.Length;
			// blank is OK, so buttonX.Enabled will always be true.
			if(length==0)
			{
				buttonXZNIn.Enabled=true;
				return;
			}
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxXZNIn.Text = textBoxXZNIn.Text.Trim(new char[]{' '});
					textBoxXZNIn.SelectionStart = textBoxXZNIn.Text.Length;
					if(buttonXZNIn.Enabled)
					{
						buttonXZNIn_Click();
					}
				}
			}
		}

		private void textBoxXZNOut_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				if(buttonXZNOut.Enabled)
				{
					buttonXZNOut_Click();
				}
			}
		}

		/// <summary>
		/// Same trimming and trailing-space apply as textBoxXZCIn_TextChanged.
		/// </summary>
		private void textBoxXZNOut_TextChanged(System.Object sender, System.EventArgs e)
		{
			//Trims the file name entered into textBoxXZNOut,
			//If a space is entered clicks the change button automatically.
			if(Common.running==true)return;			
			int length;
			textBoxXZNOut.Text = textBoxXZNOut.Text.TrimStart(new char[]{' '});
			string s;
			s=textBoxXZNOut.Text;
			length = s.Length;
			// blank is OK, so buttonXZNOut.Enabled will always be true.
			if(length==0)
			{
				buttonXZNOut.Enabled=true;
				return;
			}
			if(length>0)
			{
				if(s[length-1] == ' ')
				{
					textBoxXZNOut.Text = textBoxXZNOut.Text.Trim(new char[]{' '});
					textBoxXZNOut.SelectionStart = textBoxXZNOut.Text.Length;
					if(buttonXZNOut.Enabled)
					{
						buttonXZNOut_Click();
					}
				}
			}
		}

		/// <summary>
		/// Every 500 ms this either closes the form, once Global.runFormUp is false, clearing
		/// Common.configUp before Dispose, or redraws it.
		/// </summary>
		private void timerConfig_Tick(System.Object sender, System.EventArgs e)
		{
			if(!Global.runFormUp)
			{
				Common.configUp=false;
				Dispose(true);
			}			
			else
			{
				timerConfig_Tick();
			}
		}

		/// <summary>
		/// Redraws every label from the shared static state, so changes made elsewhere, such as a
		/// config restore, appear here within one tick.
		/// </summary>
		private void timerConfig_Tick()
		{
			labelSelectedFile.Text = "Selected file: " + Common.selectFile;
			labelFilePath.Text = "File path: " + System.Environment.CurrentDirectory.ToString();

			DisplayAllowFHT();
			DisplayAutoD();
			DisplayBaseI();
			DisplayBaseO();
			DisplayDegMode();
			DisplayDiagOn();
			DisplayFMB();
			DisplayFMC();
			DisplayForceFHT();
			DisplayFRound();
			DisplayFTn();
			DisplayLog();
			DisplayLogName();
			DisplayMaxDis();
			DisplayMMax();
			DisplayMuDpG();
			DisplayPri();
			DisplayQuiet();
			DisplaySaveTop();
			DisplayScieN();
			DisplayXZCIn();
			DisplayXZLOut();
			DisplayXZNIn();
			DisplayXZNOut();
			//Don't allow access to some things when core running.

			if (Common.running==true)
			{
				// While Common.running is set, each tick locks the directory, config, file-name,
				// FMC and MMax buttons, undoing any enabling done in between.
				buttonChangeDir.Enabled=false;
				buttonFMC.Enabled=false;
				buttonMMax.Enabled=false;
				buttonRestoreConfig.Enabled=false;
				buttonSaveConfig.Enabled=false;
				buttonXZCIn.Enabled=false;
				buttonXZLOut.Enabled=false;
				buttonXZNIn.Enabled=false;
				buttonXZNOut.Enabled=false;
			}
			else
			{
				// After a run, FMC and MMax are not enabled outright. Re-running their TextChanged
				// checks sets Enabled from the box text, so a box holding a negative or
				// non-integer value stays locked.
				buttonChangeDir.Enabled=true;
				buttonRestoreConfig.Enabled=true;
				buttonSaveConfig.Enabled=true;
				buttonXZCIn.Enabled=true;
				buttonXZLOut.Enabled=true;
				buttonXZNIn.Enabled=true;
				buttonXZNOut.Enabled=true;
				textBoxFMC_TextChanged();
				textBoxMMax_TextChanged();
			}
		}

		private void ConfigForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Covers closing through the window frame, so a later Config call on a new instance is
			// not turned away.
			Common.configUp=false;
		}
	}
}
