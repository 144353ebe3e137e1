/*
 * Builds a fixed-layout Windows form for searching and choosing compounds, in which a selector
 * control fills the space between a tool strip at the top and a status strip at the bottom. After
 * the designer code creates the controls, the constructor passes the add-in to the selector. It
 * then lets the selector fill and check the tool strip buttons and take over the status strip, so
 * the form itself holds no search logic.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Web.Services.Protocols;
using System.Collections.Generic;
using CslaGenerator.Util;
using LanveTec.COE.Framework.Resources;
using LanveTec.COE.Framework.Util;
using LanveTec.COE.Framework.COEHitListService;
using LanveTec.COE.Framework.COEFormService;
using LanveTec.COE.Framework.COECompoundsService;
using LanveTec.COE.Framework.COEConfigurationService;
using LanveTec.COE.Framework.Controls;
using LanveTec.COE.Framework.Common.PossibleValues;
using LanveTec.COE.Framework.Common;
using LanveTec.COE.Framework.Controls.Services;
using LanveTec.COE.Framework.CommonWeb.ServerCommService;
using LanveTec.COE.Framework.COEHitListService.ContrainerHitListService;
using LanveTec.ENFramework;
using LanveTec.ENStandard;
using LanveTec.COE.Framework.Common.Messaging;
using LanveTec.COE.Framework.Controls.Tcl;

namespace LanveTec.ENMarket.InventoryIntegration
{
	/// <summary>
	/// Display the results of the search.
	/// </summary>
	/// Inherits from the form class.
	internal class AddCompoundUI : System.Windows.Forms.Form
	{
		/// <summary>
		/// Add-in supplied by the caller; kept on the form and also handed to the selector control
		/// during construction.
		/// </summary>
		private CompoundSelectorAddin addin;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.ToolStrip  toolButtonsStrip;
        private CompoundSelectorCtl compoundSelectorCtl1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
		
		#region Constructor

		/// <summary>
		/// InitializeComponent must run first, because until it does the selector and both strips
		/// are null and the interface calls below would fail. The selector is initialized with the
		/// add-in before it adds and checks its tool strip items, and only then receives the status
		/// strip, whose label starts out reading "Initializing..".
		/// </summary>
		public AddCompoundUI(CompoundSelectorAddin addin)
		{
			this.addin = addin;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            ((ISimpleSearchContainer)this.compoundSelectorCtl1).Initialize(addin);
            ((ISimpleSearchContainerToolSource)this.compoundSelectorCtl1).AddToolStripItems(this.toolButtonsStrip);
            ((ISimpleSearchContainerToolSource)this.compoundSelectorCtl1).CheckToolStripItems(this.toolButtonsStrip);
            ((ISimpleSearchContainerToolSource)this.compoundSelectorCtl1).SetStatusBar(this.statusBar);
		}
		#endregion
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only when one exists; the child controls added to Controls
			// are released by the base Form disposal.
			if( disposing && components != null )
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
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolButtonsStrip = new System.Windows.Forms.ToolStrip();
            this.compoundSelectorCtl1 = new CompoundSelectorCtl();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            this.statusBar.BackColor = System.Drawing.SystemColors.Control;
            this.statusBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusBar.Location = new System.Drawing.Point(0, 479);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(722, 22);
            this.statusBar.TabIndex = 0;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(67, 17);
            this.toolStripStatusLabel.Text = "Initializing..";
            // 
            // toolButtonsStrip
            // 
            this.toolButtonsStrip.Location = new System.Drawing.Point(0, 0);
            this.toolButtonsStrip.Name = "toolButtonsStrip";
            this.toolButtonsStrip.Size = new System.Drawing.Size(722, 25);
            this.toolButtonsStrip.TabIndex = 2;
            this.toolButtonsStrip.Text = "Tools";
            // 
            // compoundSelectorCtl1
            // 
            this.compoundSelectorCtl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.compoundSelectorCtl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compoundSelectorCtl1.Location = new System.Drawing.Point(0, 25);
            this.compoundSelectorCtl1.MinimumSize = new System.Drawing.Size(640, 400);
            this.compoundSelectorCtl1.Name = "compoundSelectorCtl1";
            this.compoundSelectorCtl1.Size = new System.Drawing.Size(722, 454);
            this.compoundSelectorCtl1.TabIndex = 3;
            // 
            // AddCompoundUI
            // 
            this.Icon = new System.Drawing.Icon(CSResourceLibrary.Properties.Resources.ENotebook32bit, new Size(16,16));
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(722, 501);
            this.Controls.Add(this.compoundSelectorCtl1);
            this.Controls.Add(this.toolButtonsStrip);
            this.Controls.Add(this.statusBar);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(738, 540);
            this.Name = "AddCompoundUI";
            this.ShowInTaskbar = false;
            this.Text = "Inventory Search";
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        
    }
}
