using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace cwUDTTree
{
	public partial class ctlUDTTree : UserControl
	{

		#region "  Component Designer generated code "

		//NOTE: The following procedure is required by the Component Designer
		//It can be modified using the Component Designer.
		//Do not modify it using the code editor.
        private void InitializeComponent()
        {
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlUDTTree));
			this.tvECAD = new System.Windows.Forms.TreeView();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
			this.mnuFilterOut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFilterIn = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuAssociate = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDisassociate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuZoomSelection = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuZoomFit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditRefDesignator = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSort = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSortDsc = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFind = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuBuildinCAD = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuAcceptChange = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRejectChange = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuUndoChange = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowReport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuAnimate = new System.Windows.Forms.ToolStripMenuItem();
			this.ilTreeview = new System.Windows.Forms.ImageList();
			this.picWait = new System.Windows.Forms.PictureBox();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.tvECADFiltered = new System.Windows.Forms.TreeView();
			this.btnClearSearchBox = new System.Windows.Forms.Button();
			this.pictureSearchInTree = new System.Windows.Forms.PictureBox();
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip();
			this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWait)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureSearchInTree)).BeginInit();
			this.contextMenuStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tvECAD
			// 
			this.tvECAD.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tvECAD.BackColor = Color.White;

			this.tvECAD.ContextMenuStrip = this.contextMenuStrip1;
			this.tvECAD.ImageIndex = 0;
			this.tvECAD.ImageList = this.ilTreeview;
			this.tvECAD.LabelEdit = true;
			this.tvECAD.Location = new System.Drawing.Point(-20, 30);
			this.tvECAD.Margin = new System.Windows.Forms.Padding(0);
			this.tvECAD.Name = "tvECAD";
			this.tvECAD.SelectedImageIndex = 0;
			this.tvECAD.ShowNodeToolTips = true;
			this.tvECAD.Size = new System.Drawing.Size(235, 278);
			this.tvECAD.TabIndex = 0;
			this.tvECAD.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvECAD_AfterSelect);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFilterOut,
            this.mnuFilterIn,
            this.toolStripSeparator1,
            this.mnuAssociate,
            this.mnuDisassociate,
            this.toolStripSeparator5,
            this.mnuZoomSelection,
            this.mnuZoomFit,
            this.toolStripSeparator9,
            this.mnuEditRefDesignator,
            this.mnuSort,
            this.mnuFind,
            this.mnuProperties,
            this.toolStripSeparator2,
            this.mnuBuildinCAD,
            this.toolStripSeparator3,
            this.mnuAcceptChange,
            this.mnuRejectChange,
            this.mnuUndoChange,
            this.toolStripSeparator6,
            this.mnuShowReport,
            this.toolStripSeparator4,
            this.mnuAnimate});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(185, 398);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// mnuFilterOut
			// 
			this.mnuFilterOut.Name = "mnuFilterOut";
			this.mnuFilterOut.Size = new System.Drawing.Size(184, 22);
			this.mnuFilterOut.Text = "Filter Out";
			this.mnuFilterOut.Click += new System.EventHandler(this.mnuFilterOut_Click);
			// 
			// mnuFilterIn
			// 
			this.mnuFilterIn.Name = "mnuFilterIn";
			this.mnuFilterIn.Size = new System.Drawing.Size(184, 22);
			this.mnuFilterIn.Text = "Filter In";
			this.mnuFilterIn.Click += new System.EventHandler(this.mnuFilterIn_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
			// 
			// mnuAssociate
			// 
			this.mnuAssociate.Name = "mnuAssociate";
			this.mnuAssociate.Size = new System.Drawing.Size(184, 22);
			this.mnuAssociate.Text = "Associate Model...";
			this.mnuAssociate.Click += new System.EventHandler(this.mnuAssociate_Click);
			// 
			// mnuDisassociate
			// 
			this.mnuDisassociate.Name = "mnuDisassociate";
			this.mnuDisassociate.Size = new System.Drawing.Size(184, 22);
			this.mnuDisassociate.Text = "Disassociate Model...";
			this.mnuDisassociate.Click += new System.EventHandler(this.mnuDisassociate_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(181, 6);
			// 
			// mnuZoomSelection
			// 
			this.mnuZoomSelection.Name = "mnuZoomSelection";
			this.mnuZoomSelection.Size = new System.Drawing.Size(184, 22);
			this.mnuZoomSelection.Text = "Zoom to Selection";
			this.mnuZoomSelection.Click += new System.EventHandler(this.mnuZoomSelection_Click);
			// 
			// mnuZoomFit
			// 
			this.mnuZoomFit.Name = "mnuZoomFit";
			this.mnuZoomFit.Size = new System.Drawing.Size(184, 22);
			this.mnuZoomFit.Text = "Zoom to Fit";
			this.mnuZoomFit.Click += new System.EventHandler(this.mnuZoomFit_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(181, 6);
			// 
			// mnuEditRefDesignator
			// 
			this.mnuEditRefDesignator.Name = "mnuEditRefDesignator";
			this.mnuEditRefDesignator.Size = new System.Drawing.Size(184, 22);
			this.mnuEditRefDesignator.Text = "Edit Reference Designators...";
			this.mnuEditRefDesignator.Enabled = false;
			this.mnuEditRefDesignator.Click += new System.EventHandler(this.mnuEditRefDesignator_Click);
			// 
			// mnuSort
			// 
			this.mnuSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSortAsc,
            this.mnuSortDsc});
			this.mnuSort.Name = "mnuSort";
			this.mnuSort.Size = new System.Drawing.Size(184, 22);
			this.mnuSort.Text = "Sort";
			// 
			// mnuSortAsc
			// 
			this.mnuSortAsc.Name = "mnuSortAsc";
			this.mnuSortAsc.Size = new System.Drawing.Size(136, 22);
			this.mnuSortAsc.Text = "Ascending";
			this.mnuSortAsc.Click += new System.EventHandler(this.mnuSortAsc_Click);
			// 
			// mnuSortDsc
			// 
			this.mnuSortDsc.Name = "mnuSortDsc";
			this.mnuSortDsc.Size = new System.Drawing.Size(136, 22);
			this.mnuSortDsc.Text = "Descending";
			this.mnuSortDsc.Click += new System.EventHandler(this.mnuSortDsc_Click);
			// 
			// mnuFind
			// 
			this.mnuFind.Name = "mnuFind";
			this.mnuFind.Size = new System.Drawing.Size(184, 22);
			this.mnuFind.Text = "&Go To...";
			this.mnuFind.Click += new System.EventHandler(this.mnuFind_Click);
			// 
			// mnuProperties
			// 
			this.mnuProperties.Name = "mnuProperties";
			this.mnuProperties.Size = new System.Drawing.Size(184, 22);
			this.mnuProperties.Text = "Properties...";
			this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
			// 
			// mnuBuildinCAD
			// 
			this.mnuBuildinCAD.Name = "mnuBuildinCAD";
			this.mnuBuildinCAD.Size = new System.Drawing.Size(184, 22);
			this.mnuBuildinCAD.Text = "Build Model...";
			this.mnuBuildinCAD.Click += new System.EventHandler(this.mnuBuildinCAD_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(181, 6);
			// 
			// mnuAcceptChange
			// 
			this.mnuAcceptChange.Enabled = false;
			this.mnuAcceptChange.Name = "mnuAcceptChange";
			this.mnuAcceptChange.Size = new System.Drawing.Size(184, 22);
			this.mnuAcceptChange.Text = "Accept Change";
			this.mnuAcceptChange.Visible = false;
			this.mnuAcceptChange.Click += new System.EventHandler(this.mnuAcceptChange_Click);
			// 
			// mnuRejectChange
			// 
			this.mnuRejectChange.Enabled = false;
			this.mnuRejectChange.Name = "mnuRejectChange";
			this.mnuRejectChange.Size = new System.Drawing.Size(184, 22);
			this.mnuRejectChange.Text = "Reject Change";
			this.mnuRejectChange.Visible = false;
			this.mnuRejectChange.Click += new System.EventHandler(this.mnuRejectChange_Click);
			// 
			// mnuUndoChange
			// 
			this.mnuUndoChange.Enabled = false;
			this.mnuUndoChange.Name = "mnuUndoChange";
			this.mnuUndoChange.Size = new System.Drawing.Size(184, 22);
			this.mnuUndoChange.Text = "Undo Change";
			this.mnuUndoChange.Click += new System.EventHandler(this.mnuUndoChange_Click);
			// 
			// mnuShowReport
			// 
			this.mnuShowReport.Name = "mnuShowReport";
			this.mnuShowReport.Size = new System.Drawing.Size(184, 22);
			this.mnuShowReport.Text = "Show Report...";
			this.mnuShowReport.Click += new System.EventHandler(this.mnuShowReport_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(181, 6);
			// 
			// mnuAnimate
			// 
			this.mnuAnimate.Name = "mnuAnimate";
			this.mnuAnimate.Size = new System.Drawing.Size(184, 22);
			this.mnuAnimate.Text = "Animate Change";
			this.mnuAnimate.Click += new System.EventHandler(this.mnuAnimate_Click);

			// ilTreeview
			// 
			if (UseNewIcons)
			{
				this.ilTreeview.TransparentColor = System.Drawing.Color.Transparent;
				this.ilTreeview.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
				this.ilTreeview.ImageSize = new System.Drawing.Size(20, 20);
				this.ilTreeview.Images.Clear();
				this.ilTreeview.Images.Add("0", ((Image)(resources.GetObject("I_Assembly_20"))));
				this.ilTreeview.Images.Add("1", ((Image)(resources.GetObject("I_CWChip_20"))));
				this.ilTreeview.Images.Add("2", ((Image)(resources.GetObject("I_CWComponentNew_20"))));
				this.ilTreeview.Images.Add("3", ((Image)(resources.GetObject("I_CWCptInstance_20"))));
				this.ilTreeview.Images.Add("4", ((Image)(resources.GetObject("I_CWCptInstanceFiltered_20"))));
				this.ilTreeview.Images.Add("5", ((Image)(resources.GetObject("I_CWComponentWarning_20"))));
				this.ilTreeview.Images.Add("6", ((Image)(resources.GetObject("I_CWPCBNew_20"))));
				this.ilTreeview.Images.Add("7", ((Image)(resources.GetObject("I_CWPCBWarning_20"))));
				this.ilTreeview.Images.Add("8", ((Image)(resources.GetObject("I_CWPCB_20"))));
				this.ilTreeview.Images.Add("9", ((Image)(resources.GetObject("I_CWNonPlatedHoles_20"))));
				this.ilTreeview.Images.Add("10", ((Image)(resources.GetObject("I_CWPlatedHoles_20"))));
				this.ilTreeview.Images.Add("11", ((Image)(resources.GetObject("I_CWNonPlatedHole_20"))));
				this.ilTreeview.Images.Add("12", ((Image)(resources.GetObject("I_CWPlatedHole_20"))));
				this.ilTreeview.Images.Add("13", ((Image)(resources.GetObject("I_CWNonPlatedHolesFiltered_20"))));
				this.ilTreeview.Images.Add("14", ((Image)(resources.GetObject("I_CWPlatedHoleFiltered_20"))));
				this.ilTreeview.Images.Add("15", ((Image)(resources.GetObject("I_CWNonPlatedHolesFiltered_20"))));
				this.ilTreeview.Images.Add("16", ((Image)(resources.GetObject("I_CWPlatedHoleFiltered_20"))));
				this.ilTreeview.Images.Add("17", ((Image)(resources.GetObject("I_CWKeepout_20"))));
				this.ilTreeview.Images.Add("18", ((Image)(resources.GetObject("I_CWKeepoutFiltered_20"))));
				this.ilTreeview.Images.Add("19", ((Image)(resources.GetObject("I_CWOutline_20"))));
				this.ilTreeview.Images.Add("20", ((Image)(resources.GetObject("I_CWOutlineFiltered_20"))));
				this.ilTreeview.Images.Add("21", ((Image)(resources.GetObject("I_CWTraces_20"))));
				this.ilTreeview.Images.Add("22", ((Image)(resources.GetObject("I_CWTrace_20"))));
				this.ilTreeview.Images.Add("23", ((Image)(resources.GetObject("I_CWPads_20"))));
				this.ilTreeview.Images.Add("24", ((Image)(resources.GetObject("I_CWPad_20"))));
				this.ilTreeview.Images.Add("25", ((Image)(resources.GetObject("I_CWFilledAreas_20"))));
				this.ilTreeview.Images.Add("26", ((Image)(resources.GetObject("I_CWFilledArea_20"))));
				this.ilTreeview.Images.Add("27", ((Image)(resources.GetObject("I_CWChipFiltered_20"))));
				this.ilTreeview.Images.Add("28", ((Image)(resources.GetObject("I_CWKeepoutFiltered_20"))));
				this.ilTreeview.Images.Add("29", ((Image)(resources.GetObject("I_CWTracesFiltered_20"))));
				this.ilTreeview.Images.Add("30", ((Image)(resources.GetObject("I_CWTraceFiltered_20"))));
				this.ilTreeview.Images.Add("31", ((Image)(resources.GetObject("I_CWPadsFiltered_20"))));
				this.ilTreeview.Images.Add("32", ((Image)(resources.GetObject("I_CWPadFiltered_20"))));
				this.ilTreeview.Images.Add("33", ((Image)(resources.GetObject("I_CWFilledAreasFiltered_20"))));
				this.ilTreeview.Images.Add("34", ((Image)(resources.GetObject("I_CWFilledAreaFiltered_20"))));
				this.ilTreeview.Images.Add("35", ((Image)(resources.GetObject("I_CWText_20"))));
				this.ilTreeview.Images.Add("36", ((Image)(resources.GetObject("I_CWTextFiltered_20"))));
				this.ilTreeview.Images.Add("37", ((Image)(resources.GetObject("I_CWChipPDM2_20"))));
				this.ilTreeview.Images.Add("38", ((Image)(resources.GetObject("I_CWComponentRemove_20"))));
				this.ilTreeview.Images.Add("39", ((Image)(resources.GetObject("I_CWComponentMoved_20"))));
				this.ilTreeview.Images.Add("40", ((Image)(resources.GetObject("I_CWRevisionAccept_20"))));
				this.ilTreeview.Images.Add("41", ((Image)(resources.GetObject("I_CWRevisionNew_20"))));
				this.ilTreeview.Images.Add("42", ((Image)(resources.GetObject("I_CWRevisionReject_20"))));
				this.ilTreeview.Images.Add("43", ((Image)(resources.GetObject("Revisions_20"))));
				this.ilTreeview.Images.Add("44", ((Image)(resources.GetObject("I_CWOutlineAdded_20"))));
				this.ilTreeview.Images.Add("45", ((Image)(resources.GetObject("I_CWOutlineMoved_20"))));
				this.ilTreeview.Images.Add("46", ((Image)(resources.GetObject("I_CWOutlineRemoved_20"))));
				this.ilTreeview.Images.Add("47", ((Image)(resources.GetObject("I_CWNonPlatedHoleAdded_20"))));
				this.ilTreeview.Images.Add("48", ((Image)(resources.GetObject("I_CWNonPlatedHoleMoved_20"))));
				this.ilTreeview.Images.Add("49", ((Image)(resources.GetObject("I_CWNonPlatedHoleRemoved_20"))));
				this.ilTreeview.Images.Add("50", ((Image)(resources.GetObject("I_CWPlatedHoleAdded_20"))));
				this.ilTreeview.Images.Add("51", ((Image)(resources.GetObject("I_CWPlatedHoleMoved_20"))));
				this.ilTreeview.Images.Add("52", ((Image)(resources.GetObject("I_CWPlatedHoleRemoved_20"))));
				this.ilTreeview.Images.Add("53", ((Image)(resources.GetObject("I_CWRevisionRebuild_20"))));
				this.ilTreeview.Images.Add("54", ((Image)(resources.GetObject("I_Assembly_20"))));

				this.ilTreeview.Images.Add("55", ((Image)(resources.GetObject("I_CWComponentAccept_20"))));
				this.ilTreeview.Images.Add("56", ((Image)(resources.GetObject("I_CWComponentReject_20"))));
				this.ilTreeview.Images.Add("57", ((Image)(resources.GetObject("I_CWPlatedHoleReject_20"))));
				this.ilTreeview.Images.Add("58", ((Image)(resources.GetObject("I_CWNonPlatedHoleReject_20"))));
				this.ilTreeview.Images.Add("59", ((Image)(resources.GetObject("I_CWNonPlatedHoleAccept_20"))));
				this.ilTreeview.Images.Add("60", ((Image)(resources.GetObject("I_CWPlatedHoleAccept_20"))));
				this.ilTreeview.Images.Add("61", ((Image)(resources.GetObject("I_CWOutlineAccept_20"))));
				this.ilTreeview.Images.Add("62", ((Image)(resources.GetObject("I_CWOutlineReject_20"))));
				this.ilTreeview.Images.Add("63", ((Image)(resources.GetObject("I_CWKeepoutReject_20"))));
				this.ilTreeview.Images.Add("64", ((Image)(resources.GetObject("I_CWKeepoutAccept_20"))));
				this.ilTreeview.Images.Add("65", ((Image)(resources.GetObject("I_CWPlatedHoleAccept_20"))));
				this.ilTreeview.Images.Add("66", ((Image)(resources.GetObject("I_CWPlatedHoleReject_20"))));
				this.ilTreeview.Images.Add("67", ((Image)(resources.GetObject("I_CWNonPlatedHoleReject_20"))));
				this.ilTreeview.Images.Add("68", ((Image)(resources.GetObject("I_CWNonPlatedHoleAccept_20"))));
				this.ilTreeview.Images.Add("69", ((Image)(resources.GetObject("I_CWPCBAccept_20"))));
				this.ilTreeview.Images.Add("70", ((Image)(resources.GetObject("I_CWPCBReject_20"))));

				this.ilTreeview.Images.Add("71", ((Image)(resources.GetObject("I_CWLayers_20"))));
				this.ilTreeview.Images.Add("72", ((Image)(resources.GetObject("I_CWLayer_20"))));
				this.ilTreeview.Images.Add("73", ((Image)(resources.GetObject("I_CWVias_20"))));
				this.ilTreeview.Images.Add("74", ((Image)(resources.GetObject("I_CWViasFiltered_20"))));
				this.ilTreeview.Images.Add("75", ((Image)(resources.GetObject("Mechanical_cpt_20"))));
				this.ilTreeview.Images.Add("76", ((Image)(resources.GetObject("I_CWMechanicalCptFiltered_20"))));
				this.ilTreeview.Images.Add("77", ((Image)(resources.GetObject("I_CWMechanicalCptFromPDM_20"))));
				this.ilTreeview.Images.Add("78", ((Image)(resources.GetObject("I_CWMechanicalCptNew_20"))));
				this.ilTreeview.Images.Add("79", ((Image)(resources.GetObject("I_CWMechanicalCptWarning_20"))));

				this.ilTreeview.Images.Add("80", ((Image)(resources.GetObject("I_CWMechanicalCptInstanceFiltered_20"))));
				this.ilTreeview.Images.Add("81", ((Image)(resources.GetObject("I_CWMechanicalCptInstance_20"))));

				this.ilTreeview.Images.Add("82", ((Image)(resources.GetObject("I_CWLayerHidden_20"))));
				this.ilTreeview.Images.Add("83", ((Image)(resources.GetObject("I_CWLayersHidden_20"))));
				this.ilTreeview.Images.Add("84", ((Image)(resources.GetObject("I_CWConductiveLayer_20"))));


				this.ilTreeview.Images.Add("85", ((Image)(resources.GetObject("I_CWComponentNewFiltered_20"))));
				this.ilTreeview.Images.Add("86", ((Image)(resources.GetObject("I_CWMechanicalCptNew_20"))));
			}
			else
			{
				this.ilTreeview.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTreeview.ImageStream")));
				this.ilTreeview.TransparentColor = System.Drawing.Color.Transparent;
				this.ilTreeview.Images.SetKeyName(0, "Assembly 16x16.ico");
				this.ilTreeview.Images.SetKeyName(1, "Chip16x16.ico");
				this.ilTreeview.Images.SetKeyName(2, "Component New 16x16.ico");
				this.ilTreeview.Images.SetKeyName(3, "Cpt Instance 16x16.ico");
				this.ilTreeview.Images.SetKeyName(4, "Cpt Instance_Filtered 16x16.ico");
				this.ilTreeview.Images.SetKeyName(5, "Component Warning 16x16.ico");
				this.ilTreeview.Images.SetKeyName(6, "PCB New 16x16.ico");
				this.ilTreeview.Images.SetKeyName(7, "PCB Warning 16x16.ico");
				this.ilTreeview.Images.SetKeyName(8, "PCB 16x16.ico");
				this.ilTreeview.Images.SetKeyName(9, "NonPlatedHoles 16x16.ico");
				this.ilTreeview.Images.SetKeyName(10, "PlatedHoles 16x16.ico");
				this.ilTreeview.Images.SetKeyName(11, "NonPlatedHole 16x16.ico");
				this.ilTreeview.Images.SetKeyName(12, "PlatedHole 16x16.ico");
				this.ilTreeview.Images.SetKeyName(13, "NonPlatedHole 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(14, "Plated Hole 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(15, "NonPlatedHoles16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(16, "PlatedHoles16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(17, "Keepout 16x16.ico");
				this.ilTreeview.Images.SetKeyName(18, "Keepout 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(19, "Outline 16x16.ico");
				this.ilTreeview.Images.SetKeyName(20, "Outline 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(21, "Traces 16x16.ico");
				this.ilTreeview.Images.SetKeyName(22, "Trace 16x16.ico");
				this.ilTreeview.Images.SetKeyName(23, "Pads 16x16.ico");
				this.ilTreeview.Images.SetKeyName(24, "Pad 16x16.ico");
				this.ilTreeview.Images.SetKeyName(25, "Filled_Areas 16x16.ico");
				this.ilTreeview.Images.SetKeyName(26, "Filled_Area 16x16.ico");
				this.ilTreeview.Images.SetKeyName(27, "Chip Filtered 16x16.ico");
				this.ilTreeview.Images.SetKeyName(28, "Keepout 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(29, "Traces 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(30, "Trace 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(31, "Pads 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(32, "Pad 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(33, "Filled_Areas 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(34, "Filled_Area 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(35, "Text 16x16.ico");
				this.ilTreeview.Images.SetKeyName(36, "Text 16x16_Filtered.ico");
				this.ilTreeview.Images.SetKeyName(37, "Chip16x16_PDM2.ico");
				this.ilTreeview.Images.SetKeyName(38, "Component Remove 16x16.ico");
				this.ilTreeview.Images.SetKeyName(39, "Component Moved.ico");
				this.ilTreeview.Images.SetKeyName(40, "Revision_Accept.ico");
				this.ilTreeview.Images.SetKeyName(41, "Revision_new.ico");
				this.ilTreeview.Images.SetKeyName(42, "Revision_Reject.ico");
				this.ilTreeview.Images.SetKeyName(43, "Revisions.ico");
				this.ilTreeview.Images.SetKeyName(44, "Outline Added 16x16.ico");
				this.ilTreeview.Images.SetKeyName(45, "Outline Moved 16x16.ico");
				this.ilTreeview.Images.SetKeyName(46, "Outline Removed 16x16.ico");
				this.ilTreeview.Images.SetKeyName(47, "NonPlatedHole_Added 16x16.ico");
				this.ilTreeview.Images.SetKeyName(48, "NonPlatedHole_Moved 16x16.ico");
				this.ilTreeview.Images.SetKeyName(49, "NonPlatedHole_Removed 16x16.ico");
				this.ilTreeview.Images.SetKeyName(50, "PlatedHole_Added 16x16.ico");
				this.ilTreeview.Images.SetKeyName(51, "PlatedHole_Moved 16x16.ico");
				this.ilTreeview.Images.SetKeyName(52, "PlatedHole_Removed 16x16.ico");
				this.ilTreeview.Images.SetKeyName(53, "Revision_Rebuild.ico");
				this.ilTreeview.Images.SetKeyName(54, "Assembly_Rebuild 16x16.ico");
				this.ilTreeview.Images.SetKeyName(55, "Component Accept 16x16.png");
				this.ilTreeview.Images.SetKeyName(56, "Component Reject 16x16.png");
				this.ilTreeview.Images.SetKeyName(57, "PlatedHole Reject 16x16.png");
				this.ilTreeview.Images.SetKeyName(58, "NonPlatedHole Reject 16x16.png");
				this.ilTreeview.Images.SetKeyName(59, "NonPlatedHole Accept 16x16.png");
				this.ilTreeview.Images.SetKeyName(60, "PlatedHole Accept 16x16.png");
				this.ilTreeview.Images.SetKeyName(61, "Outline Accept 16x16.png");
				this.ilTreeview.Images.SetKeyName(62, "Outline Reject 16x16.png");
				this.ilTreeview.Images.SetKeyName(63, "Keepout Reject 16x16.png");
				this.ilTreeview.Images.SetKeyName(64, "Keepout Accept 16x16.png");
				this.ilTreeview.Images.SetKeyName(65, "PlatedHoles Accept 16x16.png");
				this.ilTreeview.Images.SetKeyName(66, "PlatedHoles Reject 16x16.png");
				this.ilTreeview.Images.SetKeyName(67, "NonPlatedHoles Reject 16x16.png");
				this.ilTreeview.Images.SetKeyName(68, "NonPlatedHoles Accept 16x16.png");
				this.ilTreeview.Images.SetKeyName(69, "PCB Accept 16x16.ico");
				this.ilTreeview.Images.SetKeyName(70, "PCB Reject 16x16.ico");
				this.ilTreeview.Images.SetKeyName(71, "Layers16x16.ico");
				this.ilTreeview.Images.SetKeyName(72, "Layer16x16.ico");
				this.ilTreeview.Images.SetKeyName(73, "Vias 16x16.png");
				this.ilTreeview.Images.SetKeyName(74, "Vias 16x16_Filtered.png");
				this.ilTreeview.Images.SetKeyName(75, "Mechanical_cpt_16x16.ico");
				this.ilTreeview.Images.SetKeyName(76, "Mechanical_cpt_16x16_filtered.ico");
				this.ilTreeview.Images.SetKeyName(77, "Mechanical_cpt_from_PDM_16x16.ico");
				this.ilTreeview.Images.SetKeyName(78, "Mechanical_cpt_new_16x16.ico");
				this.ilTreeview.Images.SetKeyName(79, "Mechanical_cpt_warning_16x16.ico");
				this.ilTreeview.Images.SetKeyName(80, "Mechanical_cpt_instance_16x16_filtered.ico");
				this.ilTreeview.Images.SetKeyName(81, "Mechanical_cpt_instance_16x16.ico");
				this.ilTreeview.Images.SetKeyName(82, "Layer16x16_hidden.ico");
				this.ilTreeview.Images.SetKeyName(83, "Layers16x16_hidden.png");
				this.ilTreeview.Images.SetKeyName(84, "Conductive_Layer16x16.ico");
				this.ilTreeview.Images.SetKeyName(85, "Component New Filtered 16x16.ico");
				this.ilTreeview.Images.SetKeyName(86, "Mechanical_cpt_new_16x16_filtered.ico");
			}
			// 
			// picWait
			// 
			this.picWait.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.picWait.BackColor = Color.White;
			this.picWait.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.picWait.Image = ((Image)(resources.GetObject("picWait.Image")));
			this.picWait.Location = new System.Drawing.Point(3, 44);
			this.picWait.Name = "picWait";
			this.picWait.Size = new System.Drawing.Size(209, 59);
			this.picWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picWait.TabIndex = 2;
			this.picWait.TabStop = false;

			//
			// toolStripSeparator6
			//
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(181, 6);
			// 
			// txtSearch
			// 
			this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSearch.ContextMenuStrip = this.contextMenuStrip2;
			this.txtSearch.Multiline = true;
			this.txtSearch.Location = new System.Drawing.Point(1, 2);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(214, 25);
			this.txtSearch.TabIndex = 3;
			this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
			this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
			// 
			// tvECADFiltered
			// 
			this.tvECADFiltered.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tvECADFiltered.ContextMenuStrip = this.contextMenuStrip1;
			this.tvECADFiltered.ImageIndex = 0;
			this.tvECADFiltered.ImageList = this.ilTreeview;
			this.tvECADFiltered.Location = new System.Drawing.Point(1, 185);
			this.tvECADFiltered.Name = "tvECADFiltered";
			this.tvECADFiltered.SelectedImageIndex = 0;
			this.tvECADFiltered.Size = new System.Drawing.Size(121, 90);
			this.tvECADFiltered.TabIndex = 4;
			this.tvECADFiltered.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvECADFiltered_BeforeSelect);
			this.tvECADFiltered.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvECADFiltered_AfterSelect);
			// 
			// btnClearSearchBox
			// 
			this.btnClearSearchBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClearSearchBox.BackColor = Color.White;
			this.btnClearSearchBox.BackgroundImage = ((Image)(resources.GetObject("btnClearSearchBox.BackgroundImage")));
			this.btnClearSearchBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnClearSearchBox.FlatAppearance.BorderColor = Color.White;
			this.btnClearSearchBox.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnClearSearchBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClearSearchBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnClearSearchBox.Location = new System.Drawing.Point(196, 3);
            this.btnClearSearchBox.Name = "btnClearSearchBox";
			this.btnClearSearchBox.Size = new System.Drawing.Size(20, 20);
			this.btnClearSearchBox.TabIndex = 6;
			this.btnClearSearchBox.UseVisualStyleBackColor = false;
			this.btnClearSearchBox.Click += new System.EventHandler(this.btnClearSearchBox_Click);
			this.tvECADFiltered.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvECADFiltered_MouseDown);
			// 
			// pictureSearchInTree
			// 
			this.pictureSearchInTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureSearchInTree.BackColor = Color.White;
			this.pictureSearchInTree.BackgroundImage = ((Image)(resources.GetObject("I_Find_20")));
			this.pictureSearchInTree.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pictureSearchInTree.Location = new System.Drawing.Point(173, 3);
			this.pictureSearchInTree.Name = "pictureSearchInTree";
			this.pictureSearchInTree.Size = new System.Drawing.Size(20, 20);
			this.pictureSearchInTree.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureSearchInTree.TabIndex = 7;
			this.pictureSearchInTree.TabStop = false;

			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuUndo,
            this.toolStripSeparator7,
            this.mnuCut,
            this.mnuCopy,
            this.mnuPaste,
            this.mnuDelete,
			this.toolStripSeparator8,
            this.mnuSelectAll});
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.Size = new System.Drawing.Size(153, 170);
			this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
			// 
			// mnuUndo
			// 
			this.mnuUndo.Name = "mnuUndo";
			this.mnuUndo.Size = new System.Drawing.Size(152, 22);
			this.mnuUndo.Text = "Undo";
			this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(149, 6);
			// 
			// mnuCut
			// 
			this.mnuCut.Name = "mnuCut";
			this.mnuCut.Size = new System.Drawing.Size(152, 22);
			this.mnuCut.Text = "Cut";
			this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
			// 
			// mnuCopy
			// 
			this.mnuCopy.Name = "mnuCopy";
			this.mnuCopy.Size = new System.Drawing.Size(152, 22);
			this.mnuCopy.Text = "Copy";
			this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
			// 
			// mnuPaste
			// 
			this.mnuPaste.Name = "mnuPaste";
			this.mnuPaste.Size = new System.Drawing.Size(152, 22);
			this.mnuPaste.Text = "Paste";
			this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Name = "mnuDelete";
			this.mnuDelete.Size = new System.Drawing.Size(152, 22);
			this.mnuDelete.Text = "Delete";
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(149, 6);
			// 
			// mnuSelectAll
			// 
			this.mnuSelectAll.Name = "mnuSelectAll";
			this.mnuSelectAll.Size = new System.Drawing.Size(152, 22);
			this.mnuSelectAll.Text = "Select All";
			this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
			// 
			// ctlUDTTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(226, 228, 236);
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.pictureSearchInTree);
			this.Controls.Add(this.btnClearSearchBox);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.tvECADFiltered);
			this.Controls.Add(this.picWait);
			this.Controls.Add(this.tvECAD);
			this.Name = "ctlUDTTree";
			this.Size = new System.Drawing.Size(215, 308);
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picWait)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureSearchInTree)).EndInit();
			this.contextMenuStrip2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion "  Component Designer generated code "
	}

}
