/*
 * Shows a modal grid of component instances with their current and new designators, where only the
 * new column is editable. OK copies each row's new value back into the same list objects the
 * caller passed. Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace cwUDTTree
{
    /// <summary>
    /// Modal grid for entering new reference designators. OK writes the new designators back
    /// into the list passed to the constructor.
    /// </summary>
    public class RefDesignatorEditForm : Form
    {
        private List<RefDesInformation> refDesList;

        private DataGridView dgvRefDes;
        private DataGridViewTextBoxColumn colComponent;
        private DataGridViewTextBoxColumn colOldRefDes;
        private DataGridViewTextBoxColumn colNewRefDes;
        private Button btnOK;
        private Button btnCancel;

        public RefDesignatorEditForm(ref List<RefDesInformation> refDesList)
        {
            InitializeComponent();
            this.refDesList = refDesList;

            foreach (RefDesInformation info in refDesList)
                dgvRefDes.Rows.Add(info.componentName, info.oldRefDes, info.newRefDes);
        }

        private void InitializeComponent()
        {
            this.dgvRefDes = new System.Windows.Forms.DataGridView();
            this.colComponent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOldRefDes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNewRefDes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRefDes)).BeginInit();
            this.SuspendLayout();
            //
            // colComponent
            //
            this.colComponent.HeaderText = "Component";
            this.colComponent.Name = "colComponent";
            this.colComponent.ReadOnly = true;
            this.colComponent.Width = 150;
            //
            // colOldRefDes
            //
            this.colOldRefDes.HeaderText = "Reference Designator";
            this.colOldRefDes.Name = "colOldRefDes";
            this.colOldRefDes.ReadOnly = true;
            this.colOldRefDes.Width = 140;
            //
            // colNewRefDes
            //
            this.colNewRefDes.HeaderText = "New Reference Designator";
            this.colNewRefDes.Name = "colNewRefDes";
            this.colNewRefDes.Width = 160;
            //
            // dgvRefDes
            //
            this.dgvRefDes.AllowUserToAddRows = false;
            this.dgvRefDes.AllowUserToDeleteRows = false;
            this.dgvRefDes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvRefDes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRefDes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colComponent,
                this.colOldRefDes,
                this.colNewRefDes});
            this.dgvRefDes.Location = new System.Drawing.Point(12, 12);
            this.dgvRefDes.Name = "dgvRefDes";
            this.dgvRefDes.RowHeadersVisible = false;
            this.dgvRefDes.Size = new System.Drawing.Size(500, 300);
            this.dgvRefDes.TabIndex = 0;
            //
            // btnOK
            //
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(356, 322);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(437, 322);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            //
            // RefDesignatorEditForm
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(524, 357);
            this.Controls.Add(this.dgvRefDes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RefDesignatorEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = cwLanguage.clsLanguage.langStr(2323);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRefDes)).EndInit();
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits an edit still open in a cell, so a value that was typed but not yet
            // confirmed is read below.
            dgvRefDes.EndEdit();

            // Rows were added in list order, so row i matches list entry i. Bounding by both
            // counts stops the loop at the shorter one.
            for (int i = 0; i < dgvRefDes.Rows.Count && i < refDesList.Count; i++)
            {
                object value = dgvRefDes.Rows[i].Cells[colNewRefDes.Index].Value;
                refDesList[i].newRefDes = (value == null) ? null : value.ToString();
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
