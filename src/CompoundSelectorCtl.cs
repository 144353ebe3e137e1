/*
 * User control that searches the inventory for the add-in and copies the containers found into a
 * grid field of the selected section. Initialize must come first: it keeps the add-in, registers
 * itself in the add-in's static referenceToAddinCtrl, and joins the compound and container
 * mappings into one list whose positions match both the criteria rows and the result columns.
 * Search checks the privilege, records the search kind in pending, sets searching and hands a
 * query string to a SearchTask. SearchCompleted later uses pending to read the reply either as hit
 * list names or as containers. The searching flag and the result selection decide which toolbar
 * items CheckToolStripItems enables, and the control calls it after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using LanveTec.ENFramework;
using LanveTec.ENStandard.Chemistry.RxnToolBar;
using LanveTec.ENStandard.Grid;

namespace LanveTec.ENMarket.InventoryIntegration
{
	/// <summary>
	/// The add-in's search view: searches the inventory directly or by hit list, shows the
	/// containers found and adds the selected ones to the target grid of the section.
	/// </summary>
	public class CompoundSelectorCtl : UserControl, ISimpleSearchContainer, ISimpleSearchContainerToolSource, IRxnToolBarAddinControl
	{
		private CompoundSelectorAddin addin;
		/// <summary>
		/// Compound mappings first, then container mappings; index i is both criteria row i and
		/// result column i, and the search and add code depend on that.
		/// </summary>
		private List<AttributeMapping> attributes = new List<AttributeMapping>();
		/// <summary>
		/// Runs parallel to hitListBox's items: entry i is the ID of the list shown at row i.
		/// </summary>
		private List<string> hitListIds = new List<string>();
		/// <summary>
		/// The kind of the last search started; SearchCompleted reads it to decide how to read the
		/// reply.
		/// </summary>
		private InvSearchType pending;
		/// <summary>
		/// True from Search until SearchCompleted; while it is set, the search and add items are
		/// disabled.
		/// </summary>
		private bool searching;
		private ToolStripStatusLabel statusLabel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripComboBox searchKindCombo;
		private System.Windows.Forms.ToolStripButton searchButton;
		private System.Windows.Forms.ToolStripButton addButton;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.DataGridView criteriaGrid;
		private System.Windows.Forms.DataGridViewTextBoxColumn attributeColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn valueColumn;
		private System.Windows.Forms.ListBox hitListBox;
		private System.Windows.Forms.DataGridView resultsGrid;

		public CompoundSelectorCtl()
		{
			InitializeComponent();
			// This raises SelectedIndexChanged, which shows the criteria grid; addin is still null
			// here, so no search starts.
			searchKindCombo.SelectedIndex = 0;
		}

		/// <summary>
		/// The add-in's connection; the single-sign-on code reads its session tag.
		/// </summary>
		public ENConnection Connection
		{
			get { return addin == null ? null : addin.Connection; }
		}

		/// <summary>
		/// Keeps the add-in, becomes its control and lays out the configured attributes as
		/// criteria and result columns.
		/// </summary>
		public void Initialize(CompoundSelectorAddin addin)
		{
			this.addin = addin;
			// Makes this control the one the add-in reaches through its static reference.
			CompoundSelectorAddin.referenceToAddinCtrl = this;
			InvCompoundConfig config = addin.ConfigObj;
			// Concat keeps each dictionary's own order.
			attributes = config.CompoundAttributes.Values.Concat(config.ContainerAttributes.Values).ToList();
			foreach (AttributeMapping attribute in attributes)
			{
				criteriaGrid.Rows.Add(attribute.Alias, "");
				// Result columns are named by the database field and headed by the alias.
				resultsGrid.Columns.Add(attribute.DBField, attribute.Alias);
			}
		}

		public void AddToolStripItems(ToolStrip toolStrip)
		{
			// The three items are moved from this control into the host's strip.
			toolStrip.Items.AddRange(new ToolStripItem[] { searchKindCombo, searchButton, addButton });
		}

		/// <summary>
		/// Nothing runs while a search is under way; Add needs selected results and a section.
		/// </summary>
		public void CheckToolStripItems(ToolStrip toolStrip)
		{
			// The argument is never read, so the control's own calls pass null.
			bool idle = addin != null && !searching;
			searchKindCombo.Enabled = hitListBox.Enabled = searchButton.Enabled = idle;
			// Add also needs the add-in's sectionView, which addButton_Click uses to find the
			// selected section.
			addButton.Enabled = idle && addin.sectionView != null && resultsGrid.SelectedRows.Count > 0;
		}

		public void SetStatusBar(StatusStrip statusBar)
		{
			// Uses the bar's first status label; without one, ShowStatus does nothing.
			statusLabel = statusBar.Items.OfType<ToolStripStatusLabel>().FirstOrDefault();
			ShowStatus("Ready");
		}

		private void ShowStatus(string text)
		{
			if (statusLabel != null)
				statusLabel.Text = text;
		}

		private void ShowError(string message)
		{
			ShowStatus(message);
			MessageBox.Show(message, "Inventory Search", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Starts a search when the add-in allows it; the reply comes to SearchCompleted.
		/// </summary>
		private void Search(InvSearchType type, string query)
		{
			string message;
			try
			{
				// A false result carries its reason in message; a FrameworkException from the
				// check is shown the same way, and neither case starts a search.
				if (!addin.HasSearchPrivilege(out message))
				{
					ShowError(message);
					return;
				}
			}
			catch (FrameworkException ex)
			{
				ShowError(ex.Message);
				return;
			}
			// pending is set before the task starts, so the reply is read according to this
			// search's kind.
			pending = type;
			searching = true;
			ShowStatus("Searching...");
			CheckToolStripItems(null);
			SearchTask task = new SearchTask();
			// The task's command is the add-in's GetHitListNames or ByHitListID value for the hit
			// list kinds, and otherwise the enum member's name, such as "DirectSearch".
			task.SetSearchTask(addin, query, type == InvSearchType.HitListNamesSearch ? CompoundSelectorAddin.GetHitListNames
				: type == InvSearchType.HitListDetailsSearch ? CompoundSelectorAddin.ByHitListID : type.ToString());
			task.SearchComplete += SearchCompleted;
			task.StartTask();
		}

		/// <summary>
		/// Shows a reply of SearchTask: hit list names, containers or the failure's message.
		/// </summary>
		internal void SearchCompleted(XmlElement reply)
		{
			// The reply can arrive after the control is disposed; then nothing is touched.
			if (IsDisposed)
				return;
			searching = false;
			// A failure comes back as an element named SearchTaskException whose text is the
			// message.
			if (reply.Name == "SearchTaskException")
			{
				CheckToolStripItems(null);
				ShowError(reply.InnerText);
				return;
			}
			// The items are the reply's grandchildren, whatever their names.
			XmlNodeList items = reply.SelectNodes("*/*");
			if (pending == InvSearchType.HitListNamesSearch)
			{
				// Both lists are rebuilt together so that a list box index still finds its ID.
				hitListIds.Clear();
				hitListBox.Items.Clear();
				foreach (XmlElement item in items)
				{
					hitListIds.Add(item.GetAttribute("ID"));
					hitListBox.Items.Add(item.GetAttribute("NAME"));
				}
				ShowStatus(items.Count + " hit lists");
			}
			else
			{
				resultsGrid.Rows.Clear();
				// A grid without columns takes no rows, so with no configured attributes the hits
				// are only counted.
				if (resultsGrid.ColumnCount > 0)
					foreach (XmlElement item in items)
						resultsGrid.Rows.Add(attributes.Select(a => (object)item.GetAttribute(a.DBField)).ToArray());
				// With no selection, Add stays disabled until the user picks rows.
				resultsGrid.ClearSelection();
				ShowStatus(items.Count + " hits");
			}
			CheckToolStripItems(null);
		}

		private void searchKindCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool hitLists = searchKindCombo.SelectedIndex == 1;
			hitListBox.Visible = hitLists;
			criteriaGrid.Visible = !hitLists;
			// Switching to hit lists loads the names at once, but only after Initialize has run.
			if (hitLists && addin != null)
				Search(InvSearchType.HitListNamesSearch, "");
		}

		private void searchButton_Click(object sender, EventArgs e)
		{
			if (searchKindCombo.SelectedIndex == 1)
			{
				Search(InvSearchType.HitListNamesSearch, "");
				return;
			}
			// Commits a value still being typed, so that it is part of the query.
			criteriaGrid.EndEdit();
			string query = "";
			foreach (DataGridViewRow row in criteriaGrid.Rows)
			{
				// Values are trimmed, and a value that ends up blank adds no criterion.
				string value = Convert.ToString(row.Cells[1].Value).Trim();
				if (value != "")
					query += "&" + attributes[row.Index].DBField + "=" + HttpUtility.UrlEncode(value);
			}
			Search(InvSearchType.DirectSearch, query);
		}

		private void hitListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing the list sets SelectedIndex to -1, which starts no search.
			if (hitListBox.SelectedIndex >= 0)
				Search(InvSearchType.HitListDetailsSearch, "&HitListID=" + HttpUtility.UrlEncode(hitListIds[hitListBox.SelectedIndex]));
		}

		private void resultsGrid_SelectionChanged(object sender, EventArgs e)
		{
			CheckToolStripItems(null);
		}

		/// <summary>
		/// Adds each selected container as a row of the target grid, filling the properties named
		/// by the aliases of the mapped attributes.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e)
		{
			try
			{
				string name = addin.ConfigObj.TargetGridFieldName;
				ISection section = addin.sectionView.SelectedSection;
				IField field = null;
				// The target has to be a field of the selected section whose cell Tag is a
				// TableSectionCell; a missing section, a missing field and a field that is not a
				// grid all get the same message.
				TableSectionCell table = section != null && section.SectionConfiguration.Fields.TryGet(name, ref field)
					? section.SectionCells[field].Tag as TableSectionCell : null;
				if (table == null)
				{
					ShowError("The section has no grid field \"" + name + "\" to add to");
					return;
				}
				// Rows are added in their on-screen order, not in the order they were selected.
				foreach (DataGridViewRow row in resultsGrid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index))
				{
					TableRow tableRow = table.AddRow();
					for (int i = 0; i < attributes.Count; i++)
					{
						IGridProperty property = null;
						// row.Cells[i] is the column built from attributes[i]; only mapped
						// attributes whose alias names a property of the target grid are written,
						// and the other cells keep their defaults.
						if (attributes[i].Mapped && table.Properties.TryGet(attributes[i].Alias, ref property))
							tableRow.TableCells[(TableProperty)property].SetCellValue(row.Cells[i].Value);
					}
				}
				ShowStatus(resultsGrid.SelectedRows.Count + " added to " + name);
			}
			catch (FrameworkException ex)
			{
				// Rows added before the failure stay in the grid.
				ShowError(ex.Message);
			}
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
            this.searchKindCombo = new System.Windows.Forms.ToolStripComboBox();
            this.searchButton = new System.Windows.Forms.ToolStripButton();
            this.addButton = new System.Windows.Forms.ToolStripButton();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.criteriaGrid = new System.Windows.Forms.DataGridView();
            this.attributeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hitListBox = new System.Windows.Forms.ListBox();
            this.resultsGrid = new System.Windows.Forms.DataGridView();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // searchKindCombo
            // 
            this.searchKindCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.searchKindCombo.Items.AddRange(new object[] {
            "Direct search",
            "Hit lists"});
            this.searchKindCombo.Name = "searchKindCombo";
            this.searchKindCombo.SelectedIndexChanged += new System.EventHandler(this.searchKindCombo_SelectedIndexChanged);
            // 
            // searchButton
            // 
            this.searchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.searchButton.Name = "searchButton";
            this.searchButton.Text = "Search";
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // addButton
            // 
            this.addButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addButton.Name = "addButton";
            this.addButton.Text = "Add to notebook";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.criteriaGrid);
            this.splitContainer.Panel1.Controls.Add(this.hitListBox);
            this.splitContainer.Panel2.Controls.Add(this.resultsGrid);
            this.splitContainer.Size = new System.Drawing.Size(722, 454);
            this.splitContainer.SplitterDistance = 240;
            this.splitContainer.TabIndex = 0;
            // 
            // criteriaGrid
            // 
            this.criteriaGrid.AllowUserToAddRows = false;
            this.criteriaGrid.AllowUserToDeleteRows = false;
            this.criteriaGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.criteriaGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.attributeColumn,
            this.valueColumn});
            this.criteriaGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.criteriaGrid.Name = "criteriaGrid";
            this.criteriaGrid.RowHeadersVisible = false;
            this.criteriaGrid.TabIndex = 0;
            // 
            // attributeColumn
            // 
            this.attributeColumn.HeaderText = "Attribute";
            this.attributeColumn.Name = "attributeColumn";
            this.attributeColumn.ReadOnly = true;
            // 
            // valueColumn
            // 
            this.valueColumn.HeaderText = "Value";
            this.valueColumn.Name = "valueColumn";
            // 
            // hitListBox
            // 
            this.hitListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hitListBox.IntegralHeight = false;
            this.hitListBox.Name = "hitListBox";
            this.hitListBox.TabIndex = 1;
            this.hitListBox.Visible = false;
            this.hitListBox.SelectedIndexChanged += new System.EventHandler(this.hitListBox_SelectedIndexChanged);
            // 
            // resultsGrid
            // 
            this.resultsGrid.AllowUserToAddRows = false;
            this.resultsGrid.AllowUserToDeleteRows = false;
            this.resultsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsGrid.Name = "resultsGrid";
            this.resultsGrid.ReadOnly = true;
            this.resultsGrid.RowHeadersVisible = false;
            this.resultsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.resultsGrid.TabIndex = 0;
            this.resultsGrid.SelectionChanged += new System.EventHandler(this.resultsGrid_SelectionChanged);
            // 
            // CompoundSelectorCtl
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = "CompoundSelectorCtl";
            this.Size = new System.Drawing.Size(722, 454);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.criteriaGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
