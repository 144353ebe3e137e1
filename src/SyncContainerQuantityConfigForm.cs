/*
 * Implements the settings dialog for the sync container quantity add-in. Initialize takes the
 * add-in's ConfigObj and fills six text boxes from it; okButton_Click writes all six texts back
 * into ConfigObj; Cancel has no handler, so it writes nothing. Initialize must run before the
 * dialog is shown, since the OK handler dereferences ConfigObj.
 */
using System;
using System.Windows.Forms;

namespace LanveTec.ENMarket.InventoryIntegration
{
	/// <summary>
	/// Edits the settings of the sync container quantity add-in.
	/// </summary>
	internal class SyncContainerQuantityConfigForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label wsdlPathLabel;
		private System.Windows.Forms.TextBox wsdlPathTextBox;
		private System.Windows.Forms.Label containersGridFieldLabel;
		private System.Windows.Forms.TextBox containersGridFieldTextBox;
		private System.Windows.Forms.Label barcodeLabel;
		private System.Windows.Forms.TextBox barcodeTextBox;
		private System.Windows.Forms.Label remainingQuantityLabel;
		private System.Windows.Forms.TextBox remainingQuantityTextBox;
		private System.Windows.Forms.Label dateLastQuantitySyncedLabel;
		private System.Windows.Forms.TextBox dateLastQuantitySyncedTextBox;
		private System.Windows.Forms.Label selectionLabel;
		private System.Windows.Forms.TextBox selectionTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Builds the empty dialog; Initialize fills it.
		/// </summary>
		public SyncContainerQuantityConfigForm()
		{
			// Only builds the controls, so ConfigObj stays null and the boxes stay empty until
			// Initialize is called.
			InitializeComponent();
		}

		/// <summary>
		/// The configuration edited by the dialog, read once from the add-in; OK writes into it.
		/// </summary>
		public SyncContainerQuantityConfig ConfigObj { get; private set; }

		/// <summary>
		/// Reads the add-in's configuration once and shows it. A missing setting leaves its field blank.
		/// </summary>
		public void Initialize(SyncContainerQuantity addin)
		{
			// ConfigObj has to be assigned before the reads below, because each lambda reads the
			// property rather than the addin parameter.
			ConfigObj = addin.ConfigObj;
			wsdlPathTextBox.Text = CompoundSelectorAddinConfigForm.Get(() => ConfigObj.WsdlPath, "");
			containersGridFieldTextBox.Text = CompoundSelectorAddinConfigForm.Get(() => ConfigObj.ContainersGridField, "");
			barcodeTextBox.Text = CompoundSelectorAddinConfigForm.Get(() => ConfigObj.Barcode, "");
			remainingQuantityTextBox.Text = CompoundSelectorAddinConfigForm.Get(() => ConfigObj.RemainingQuantity, "");
			dateLastQuantitySyncedTextBox.Text = CompoundSelectorAddinConfigForm.Get(() => ConfigObj.DateLastQuantitySynced, "");
			selectionTextBox.Text = CompoundSelectorAddinConfigForm.Get(() => ConfigObj.SelectionProperty, "");
		}

		/// <summary>
		/// Writes every edited value into ConfigObj.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			// Runs for a click on OK or for Enter, because okButton is the AcceptButton. Texts are
			// stored as typed, empty ones included, with no trimming or validation. If Initialize
			// was never called, ConfigObj is null and this line throws.
			ConfigObj.WsdlPath = wsdlPathTextBox.Text;
			ConfigObj.ContainersGridField = containersGridFieldTextBox.Text;
			ConfigObj.Barcode = barcodeTextBox.Text;
			ConfigObj.RemainingQuantity = remainingQuantityTextBox.Text;
			ConfigObj.DateLastQuantitySynced = dateLastQuantitySyncedTextBox.Text;
			ConfigObj.SelectionProperty = selectionTextBox.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components stays null unless the designer code adds components to it, so the check
			// keeps disposal from dereferencing null.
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
			this.wsdlPathLabel = new System.Windows.Forms.Label();
			this.wsdlPathTextBox = new System.Windows.Forms.TextBox();
			this.containersGridFieldLabel = new System.Windows.Forms.Label();
			this.containersGridFieldTextBox = new System.Windows.Forms.TextBox();
			this.barcodeLabel = new System.Windows.Forms.Label();
			this.barcodeTextBox = new System.Windows.Forms.TextBox();
			this.remainingQuantityLabel = new System.Windows.Forms.Label();
			this.remainingQuantityTextBox = new System.Windows.Forms.TextBox();
			this.dateLastQuantitySyncedLabel = new System.Windows.Forms.Label();
			this.dateLastQuantitySyncedTextBox = new System.Windows.Forms.TextBox();
			this.selectionLabel = new System.Windows.Forms.Label();
			this.selectionTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// wsdlPathLabel
			// 
			this.wsdlPathLabel.AutoSize = true;
			this.wsdlPathLabel.Location = new System.Drawing.Point(12, 18);
			this.wsdlPathLabel.Name = "wsdlPathLabel";
			this.wsdlPathLabel.Size = new System.Drawing.Size(60, 13);
			this.wsdlPathLabel.TabIndex = 0;
			this.wsdlPathLabel.Text = "WSDL path:";
			// 
			// wsdlPathTextBox
			// 
			this.wsdlPathTextBox.Location = new System.Drawing.Point(216, 15);
			this.wsdlPathTextBox.Name = "wsdlPathTextBox";
			this.wsdlPathTextBox.Size = new System.Drawing.Size(356, 20);
			this.wsdlPathTextBox.TabIndex = 1;
			// 
			// containersGridFieldLabel
			// 
			this.containersGridFieldLabel.AutoSize = true;
			this.containersGridFieldLabel.Location = new System.Drawing.Point(12, 44);
			this.containersGridFieldLabel.Name = "containersGridFieldLabel";
			this.containersGridFieldLabel.Size = new System.Drawing.Size(132, 13);
			this.containersGridFieldLabel.TabIndex = 2;
			this.containersGridFieldLabel.Text = "Containers grid field:";
			// 
			// containersGridFieldTextBox
			// 
			this.containersGridFieldTextBox.Location = new System.Drawing.Point(216, 41);
			this.containersGridFieldTextBox.Name = "containersGridFieldTextBox";
			this.containersGridFieldTextBox.Size = new System.Drawing.Size(356, 20);
			this.containersGridFieldTextBox.TabIndex = 3;
			// 
			// barcodeLabel
			// 
			this.barcodeLabel.AutoSize = true;
			this.barcodeLabel.Location = new System.Drawing.Point(12, 70);
			this.barcodeLabel.Name = "barcodeLabel";
			this.barcodeLabel.Size = new System.Drawing.Size(102, 13);
			this.barcodeLabel.TabIndex = 4;
			this.barcodeLabel.Text = "Barcode property:";
			// 
			// barcodeTextBox
			// 
			this.barcodeTextBox.Location = new System.Drawing.Point(216, 67);
			this.barcodeTextBox.Name = "barcodeTextBox";
			this.barcodeTextBox.Size = new System.Drawing.Size(356, 20);
			this.barcodeTextBox.TabIndex = 5;
			// 
			// remainingQuantityLabel
			// 
			this.remainingQuantityLabel.AutoSize = true;
			this.remainingQuantityLabel.Location = new System.Drawing.Point(12, 96);
			this.remainingQuantityLabel.Name = "remainingQuantityLabel";
			this.remainingQuantityLabel.Size = new System.Drawing.Size(168, 13);
			this.remainingQuantityLabel.TabIndex = 6;
			this.remainingQuantityLabel.Text = "Remaining quantity property:";
			// 
			// remainingQuantityTextBox
			// 
			this.remainingQuantityTextBox.Location = new System.Drawing.Point(216, 93);
			this.remainingQuantityTextBox.Name = "remainingQuantityTextBox";
			this.remainingQuantityTextBox.Size = new System.Drawing.Size(356, 20);
			this.remainingQuantityTextBox.TabIndex = 7;
			// 
			// dateLastQuantitySyncedLabel
			// 
			this.dateLastQuantitySyncedLabel.AutoSize = true;
			this.dateLastQuantitySyncedLabel.Location = new System.Drawing.Point(12, 122);
			this.dateLastQuantitySyncedLabel.Name = "dateLastQuantitySyncedLabel";
			this.dateLastQuantitySyncedLabel.Size = new System.Drawing.Size(210, 13);
			this.dateLastQuantitySyncedLabel.TabIndex = 8;
			this.dateLastQuantitySyncedLabel.Text = "Date last quantity synced property:";
			// 
			// dateLastQuantitySyncedTextBox
			// 
			this.dateLastQuantitySyncedTextBox.Location = new System.Drawing.Point(216, 119);
			this.dateLastQuantitySyncedTextBox.Name = "dateLastQuantitySyncedTextBox";
			this.dateLastQuantitySyncedTextBox.Size = new System.Drawing.Size(356, 20);
			this.dateLastQuantitySyncedTextBox.TabIndex = 9;
			// 
			// selectionLabel
			// 
			this.selectionLabel.AutoSize = true;
			this.selectionLabel.Location = new System.Drawing.Point(12, 148);
			this.selectionLabel.Name = "selectionLabel";
			this.selectionLabel.Size = new System.Drawing.Size(114, 13);
			this.selectionLabel.TabIndex = 10;
			this.selectionLabel.Text = "Selection property:";
			// 
			// selectionTextBox
			// 
			this.selectionTextBox.Location = new System.Drawing.Point(216, 145);
			this.selectionTextBox.Name = "selectionTextBox";
			this.selectionTextBox.Size = new System.Drawing.Size(356, 20);
			this.selectionTextBox.TabIndex = 11;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(416, 174);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 12;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(497, 174);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 13;
			this.cancelButton.Text = "Cancel";
			// 
			// SyncContainerQuantityConfigForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(584, 209);
			this.Controls.Add(this.wsdlPathLabel);
			this.Controls.Add(this.wsdlPathTextBox);
			this.Controls.Add(this.containersGridFieldLabel);
			this.Controls.Add(this.containersGridFieldTextBox);
			this.Controls.Add(this.barcodeLabel);
			this.Controls.Add(this.barcodeTextBox);
			this.Controls.Add(this.remainingQuantityLabel);
			this.Controls.Add(this.remainingQuantityTextBox);
			this.Controls.Add(this.dateLastQuantitySyncedLabel);
			this.Controls.Add(this.dateLastQuantitySyncedTextBox);
			this.Controls.Add(this.selectionLabel);
			this.Controls.Add(this.selectionTextBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SyncContainerQuantityConfigForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sync Container Quantity Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
