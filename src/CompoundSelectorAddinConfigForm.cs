/*
 * Dialog that shows one add-in's InvCompoundConfig and writes the edits back into that object.
 * Initialize must run before the dialog is shown: it keeps the configuration, fills each text
 * field through Get so that a setting the framework reports as unconfigured shows blank, clamps
 * the hit count to the spinner's range and lists both mapping dictionaries as grid rows. OK's
 * click handler commits pending grid edits and copies every field back, rebuilding both mapping
 * dictionaries from the rows; Cancel writes nothing. The form itself stores nothing beyond
 * ConfigObj.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanveTec.ENFramework;

namespace LanveTec.ENMarket.InventoryIntegration
{
	/// <summary>
	/// Edits the settings and the attribute mappings of the compound selector add-in.
	/// </summary>
	internal class CompoundSelectorAddinConfigForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label coeAppServerNameLabel;
		private System.Windows.Forms.TextBox coeAppServerNameTextBox;
		private System.Windows.Forms.Label wsdlPathLabel;
		private System.Windows.Forms.TextBox wsdlPathTextBox;
		private System.Windows.Forms.Label authenticationLabel;
		private System.Windows.Forms.ComboBox authenticationComboBox;
		private System.Windows.Forms.Label usernameLabel;
		private System.Windows.Forms.TextBox usernameTextBox;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Label targetGridFieldLabel;
		private System.Windows.Forms.TextBox targetGridFieldTextBox;
		private System.Windows.Forms.Label maxHitsLabel;
		private System.Windows.Forms.NumericUpDown maxHitsNumericUpDown;
		private System.Windows.Forms.Label compoundAttributesLabel;
		private System.Windows.Forms.DataGridView compoundAttributesGrid;
		private System.Windows.Forms.DataGridViewTextBoxColumn compoundDbFieldColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn compoundAliasColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn compoundMappedColumn;
		private System.Windows.Forms.Label containerAttributesLabel;
		private System.Windows.Forms.DataGridView containerAttributesGrid;
		private System.Windows.Forms.DataGridViewTextBoxColumn containerDbFieldColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn containerAliasColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn containerMappedColumn;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Builds the empty dialog; Initialize fills it.
		/// </summary>
		public CompoundSelectorAddinConfigForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The configuration edited by the dialog, read once from the add-in; OK writes into it.
		/// </summary>
		public InvCompoundConfig ConfigObj { get; private set; }

		/// <summary>
		/// Reads the add-in's configuration once and shows it. A missing setting leaves its field blank.
		/// </summary>
		public void Initialize(CompoundSelectorAddin addin)
		{
			// Kept so okButton_Click writes into this same object later.
			ConfigObj = addin.ConfigObj;
			coeAppServerNameTextBox.Text = Get(() => ConfigObj.CoeAppServerName, "");
			wsdlPathTextBox.Text = Get(() => ConfigObj.WsdlPath, "");
			// Read as an int, with -1 standing for unconfigured, so the check below treats a
			// missing value and an unexpected one alike.
			int authentication = Get(() => (int)ConfigObj.AuthenticationType, -1);
			// The combo's item order has to follow the enum, because the selected index is the
			// enum value itself; only ENotebook and Specified select an item, and anything else
			// leaves none selected.
			authenticationComboBox.SelectedIndex = authentication == (int)AuthenticationType.ENotebook || authentication == (int)AuthenticationType.Specified ? authentication : -1;
			usernameTextBox.Text = Get(() => ConfigObj.Username, "");
			passwordTextBox.Text = Get(() => ConfigObj.Password, "");
			targetGridFieldTextBox.Text = Get(() => ConfigObj.TargetGridFieldName, "");
			// Clamped to the spinner's Minimum 1 and Maximum 100000, because setting Value outside
			// them throws; 0 shows as 1 and 250000 as 100000.
			maxHitsNumericUpDown.Value = Math.Min(Math.Max(ConfigObj.MaxHits, 1), 100000);
			Fill(compoundAttributesGrid, ConfigObj.CompoundAttributes);
			Fill(containerAttributesGrid, ConfigObj.ContainerAttributes);
		}

		/// <summary>
		/// Returns the setting, or blank when it is not configured.
		/// </summary>
		internal static T Get<T>(Func<T> read, T blank)
		{
			// The lambda moves the property read inside this try. Only FrameworkException becomes
			// the blank value; any other exception still reaches the caller.
			try
			{
				return read();
			}
			catch (FrameworkException)
			{
				return blank;
			}
		}

		/// <summary>
		/// Shows one row per mapping.
		/// </summary>
		private static void Fill(DataGridView grid, Dictionary<string, AttributeMapping> mappings)
		{
			// Rows follow the dictionary's enumeration order; the keys are not shown, only each
			// mapping's DBField.
			foreach (AttributeMapping mapping in mappings.Values)
				grid.Rows.Add(mapping.DBField, mapping.Alias, mapping.Mapped);
		}

		/// <summary>
		/// Returns the mappings of the grid keyed by database field, skipping rows without one.
		/// </summary>
		private static Dictionary<string, AttributeMapping> Read(DataGridView grid)
		{
			Dictionary<string, AttributeMapping> mappings = new Dictionary<string, AttributeMapping>();
			foreach (DataGridViewRow row in grid.Rows)
			{
				// Convert.ToString turns a null cell into an empty string, so blank rows and the
				// grid's new-row placeholder are both skipped.
				string field = Convert.ToString(row.Cells[0].Value);
				// A repeated database field keeps the values of its last row.
				if (field != "")
					mappings[field] = new AttributeMapping(field, Convert.ToString(row.Cells[1].Value), true.Equals(row.Cells[2].Value));
			}
			return mappings;
		}

		/// <summary>
		/// Writes every edited value into ConfigObj; the authentication type only when one is chosen.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			// EndEdit commits a cell that is still being typed in; without it Read would miss that
			// value.
			compoundAttributesGrid.EndEdit();
			containerAttributesGrid.EndEdit();
			ConfigObj.CoeAppServerName = coeAppServerNameTextBox.Text;
			ConfigObj.WsdlPath = wsdlPathTextBox.Text;
			// Without a selection the stored type is left as it was.
			if (authenticationComboBox.SelectedIndex >= 0)
				ConfigObj.AuthenticationType = (AuthenticationType)authenticationComboBox.SelectedIndex;
			ConfigObj.Username = usernameTextBox.Text;
			ConfigObj.Password = passwordTextBox.Text;
			ConfigObj.TargetGridFieldName = targetGridFieldTextBox.Text;
			// The spinner holds Value within 1 to 100000, so the cast to int cannot overflow.
			ConfigObj.MaxHits = (int)maxHitsNumericUpDown.Value;
			ConfigObj.CompoundAttributes = Read(compoundAttributesGrid);
			ConfigObj.ContainerAttributes = Read(containerAttributesGrid);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.coeAppServerNameLabel = new System.Windows.Forms.Label();
			this.coeAppServerNameTextBox = new System.Windows.Forms.TextBox();
			this.wsdlPathLabel = new System.Windows.Forms.Label();
			this.wsdlPathTextBox = new System.Windows.Forms.TextBox();
			this.authenticationLabel = new System.Windows.Forms.Label();
			this.authenticationComboBox = new System.Windows.Forms.ComboBox();
			this.usernameLabel = new System.Windows.Forms.Label();
			this.usernameTextBox = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.targetGridFieldLabel = new System.Windows.Forms.Label();
			this.targetGridFieldTextBox = new System.Windows.Forms.TextBox();
			this.maxHitsLabel = new System.Windows.Forms.Label();
			this.maxHitsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.compoundAttributesLabel = new System.Windows.Forms.Label();
			this.compoundAttributesGrid = new System.Windows.Forms.DataGridView();
			this.compoundDbFieldColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.compoundAliasColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.compoundMappedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.containerAttributesLabel = new System.Windows.Forms.Label();
			this.containerAttributesGrid = new System.Windows.Forms.DataGridView();
			this.containerDbFieldColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.containerAliasColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.containerMappedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.maxHitsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.compoundAttributesGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.containerAttributesGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// coeAppServerNameLabel
			// 
			this.coeAppServerNameLabel.AutoSize = true;
			this.coeAppServerNameLabel.Location = new System.Drawing.Point(12, 18);
			this.coeAppServerNameLabel.Name = "coeAppServerNameLabel";
			this.coeAppServerNameLabel.Size = new System.Drawing.Size(139, 13);
			this.coeAppServerNameLabel.TabIndex = 0;
			this.coeAppServerNameLabel.Text = "COE application server:";
			// 
			// coeAppServerNameTextBox
			// 
			this.coeAppServerNameTextBox.Location = new System.Drawing.Point(176, 15);
			this.coeAppServerNameTextBox.Name = "coeAppServerNameTextBox";
			this.coeAppServerNameTextBox.Size = new System.Drawing.Size(396, 20);
			this.coeAppServerNameTextBox.TabIndex = 1;
			// 
			// wsdlPathLabel
			// 
			this.wsdlPathLabel.AutoSize = true;
			this.wsdlPathLabel.Location = new System.Drawing.Point(12, 44);
			this.wsdlPathLabel.Name = "wsdlPathLabel";
			this.wsdlPathLabel.Size = new System.Drawing.Size(66, 13);
			this.wsdlPathLabel.TabIndex = 2;
			this.wsdlPathLabel.Text = "WSDL path:";
			// 
			// wsdlPathTextBox
			// 
			this.wsdlPathTextBox.Location = new System.Drawing.Point(176, 41);
			this.wsdlPathTextBox.Name = "wsdlPathTextBox";
			this.wsdlPathTextBox.Size = new System.Drawing.Size(396, 20);
			this.wsdlPathTextBox.TabIndex = 3;
			// 
			// authenticationLabel
			// 
			this.authenticationLabel.AutoSize = true;
			this.authenticationLabel.Location = new System.Drawing.Point(12, 70);
			this.authenticationLabel.Name = "authenticationLabel";
			this.authenticationLabel.Size = new System.Drawing.Size(78, 13);
			this.authenticationLabel.TabIndex = 4;
			this.authenticationLabel.Text = "Authentication:";
			// 
			// authenticationComboBox
			// 
			this.authenticationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.authenticationComboBox.Items.AddRange(new object[] {
			"E-Notebook credentials",
			"Specified user"});
			this.authenticationComboBox.Location = new System.Drawing.Point(176, 67);
			this.authenticationComboBox.Name = "authenticationComboBox";
			this.authenticationComboBox.Size = new System.Drawing.Size(396, 21);
			this.authenticationComboBox.TabIndex = 5;
			// 
			// usernameLabel
			// 
			this.usernameLabel.AutoSize = true;
			this.usernameLabel.Location = new System.Drawing.Point(12, 97);
			this.usernameLabel.Name = "usernameLabel";
			this.usernameLabel.Size = new System.Drawing.Size(61, 13);
			this.usernameLabel.TabIndex = 6;
			this.usernameLabel.Text = "User name:";
			// 
			// usernameTextBox
			// 
			this.usernameTextBox.Location = new System.Drawing.Point(176, 94);
			this.usernameTextBox.Name = "usernameTextBox";
			this.usernameTextBox.Size = new System.Drawing.Size(396, 20);
			this.usernameTextBox.TabIndex = 7;
			// 
			// passwordLabel
			// 
			this.passwordLabel.AutoSize = true;
			this.passwordLabel.Location = new System.Drawing.Point(12, 123);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(56, 13);
			this.passwordLabel.TabIndex = 8;
			this.passwordLabel.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(176, 120);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.Size = new System.Drawing.Size(396, 20);
			this.passwordTextBox.TabIndex = 9;
			this.passwordTextBox.UseSystemPasswordChar = true;
			// 
			// targetGridFieldLabel
			// 
			this.targetGridFieldLabel.AutoSize = true;
			this.targetGridFieldLabel.Location = new System.Drawing.Point(12, 149);
			this.targetGridFieldLabel.Name = "targetGridFieldLabel";
			this.targetGridFieldLabel.Size = new System.Drawing.Size(87, 13);
			this.targetGridFieldLabel.TabIndex = 10;
			this.targetGridFieldLabel.Text = "Target grid field:";
			// 
			// targetGridFieldTextBox
			// 
			this.targetGridFieldTextBox.Location = new System.Drawing.Point(176, 146);
			this.targetGridFieldTextBox.Name = "targetGridFieldTextBox";
			this.targetGridFieldTextBox.Size = new System.Drawing.Size(396, 20);
			this.targetGridFieldTextBox.TabIndex = 11;
			// 
			// maxHitsLabel
			// 
			this.maxHitsLabel.AutoSize = true;
			this.maxHitsLabel.Location = new System.Drawing.Point(12, 175);
			this.maxHitsLabel.Name = "maxHitsLabel";
			this.maxHitsLabel.Size = new System.Drawing.Size(80, 13);
			this.maxHitsLabel.TabIndex = 12;
			this.maxHitsLabel.Text = "Maximum hits:";
			// 
			// maxHitsNumericUpDown
			// 
			this.maxHitsNumericUpDown.Location = new System.Drawing.Point(176, 172);
			this.maxHitsNumericUpDown.Maximum = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.maxHitsNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.maxHitsNumericUpDown.Name = "maxHitsNumericUpDown";
			this.maxHitsNumericUpDown.Size = new System.Drawing.Size(100, 20);
			this.maxHitsNumericUpDown.TabIndex = 13;
			this.maxHitsNumericUpDown.Value = new decimal(new int[] {
			15,
			0,
			0,
			0});
			// 
			// compoundAttributesLabel
			// 
			this.compoundAttributesLabel.AutoSize = true;
			this.compoundAttributesLabel.Location = new System.Drawing.Point(12, 204);
			this.compoundAttributesLabel.Name = "compoundAttributesLabel";
			this.compoundAttributesLabel.Size = new System.Drawing.Size(107, 13);
			this.compoundAttributesLabel.TabIndex = 14;
			this.compoundAttributesLabel.Text = "Compound attributes:";
			// 
			// compoundAttributesGrid
			// 
			this.compoundAttributesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.compoundAttributesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.compoundDbFieldColumn,
			this.compoundAliasColumn,
			this.compoundMappedColumn});
			this.compoundAttributesGrid.Location = new System.Drawing.Point(12, 222);
			this.compoundAttributesGrid.Name = "compoundAttributesGrid";
			this.compoundAttributesGrid.Size = new System.Drawing.Size(560, 130);
			this.compoundAttributesGrid.TabIndex = 15;
			// 
			// compoundDbFieldColumn
			// 
			this.compoundDbFieldColumn.HeaderText = "Database field";
			this.compoundDbFieldColumn.Name = "compoundDbFieldColumn";
			// 
			// compoundAliasColumn
			// 
			this.compoundAliasColumn.HeaderText = "Alias";
			this.compoundAliasColumn.Name = "compoundAliasColumn";
			// 
			// compoundMappedColumn
			// 
			this.compoundMappedColumn.FillWeight = 40F;
			this.compoundMappedColumn.HeaderText = "Mapped";
			this.compoundMappedColumn.Name = "compoundMappedColumn";
			// 
			// containerAttributesLabel
			// 
			this.containerAttributesLabel.AutoSize = true;
			this.containerAttributesLabel.Location = new System.Drawing.Point(12, 364);
			this.containerAttributesLabel.Name = "containerAttributesLabel";
			this.containerAttributesLabel.Size = new System.Drawing.Size(102, 13);
			this.containerAttributesLabel.TabIndex = 16;
			this.containerAttributesLabel.Text = "Container attributes:";
			// 
			// containerAttributesGrid
			// 
			this.containerAttributesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.containerAttributesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.containerDbFieldColumn,
			this.containerAliasColumn,
			this.containerMappedColumn});
			this.containerAttributesGrid.Location = new System.Drawing.Point(12, 382);
			this.containerAttributesGrid.Name = "containerAttributesGrid";
			this.containerAttributesGrid.Size = new System.Drawing.Size(560, 130);
			this.containerAttributesGrid.TabIndex = 17;
			// 
			// containerDbFieldColumn
			// 
			this.containerDbFieldColumn.HeaderText = "Database field";
			this.containerDbFieldColumn.Name = "containerDbFieldColumn";
			// 
			// containerAliasColumn
			// 
			this.containerAliasColumn.HeaderText = "Alias";
			this.containerAliasColumn.Name = "containerAliasColumn";
			// 
			// containerMappedColumn
			// 
			this.containerMappedColumn.FillWeight = 40F;
			this.containerMappedColumn.HeaderText = "Mapped";
			this.containerMappedColumn.Name = "containerMappedColumn";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(416, 526);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 18;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(497, 526);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 19;
			this.cancelButton.Text = "Cancel";
			// 
			// CompoundSelectorAddinConfigForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(584, 561);
			this.Controls.Add(this.coeAppServerNameLabel);
			this.Controls.Add(this.coeAppServerNameTextBox);
			this.Controls.Add(this.wsdlPathLabel);
			this.Controls.Add(this.wsdlPathTextBox);
			this.Controls.Add(this.authenticationLabel);
			this.Controls.Add(this.authenticationComboBox);
			this.Controls.Add(this.usernameLabel);
			this.Controls.Add(this.usernameTextBox);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.targetGridFieldLabel);
			this.Controls.Add(this.targetGridFieldTextBox);
			this.Controls.Add(this.maxHitsLabel);
			this.Controls.Add(this.maxHitsNumericUpDown);
			this.Controls.Add(this.compoundAttributesLabel);
			this.Controls.Add(this.compoundAttributesGrid);
			this.Controls.Add(this.containerAttributesLabel);
			this.Controls.Add(this.containerAttributesGrid);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompoundSelectorAddinConfigForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Inventory Search Properties";
			((System.ComponentModel.ISupportInitialize)(this.maxHitsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.compoundAttributesGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.containerAttributesGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
