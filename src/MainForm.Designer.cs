namespace WebLabelingActiveXConfigurator {
    partial class MainForm : System.Windows.Forms.Form {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.BindingSource userBindingSource;
        private System.Windows.Forms.ListBox OperatingSystemListBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ExecuteButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button ResetRegistryButton;
        private System.Windows.Forms.DataGridView UsersGrid;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FolderPath;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsCurrent;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsCurrentAsText;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox DllListBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.OperatingSystemListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ExecuteButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ResetRegistryButton = new System.Windows.Forms.Button();
            this.UsersGrid = new System.Windows.Forms.DataGridView();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FolderPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsCurrent = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsCurrentAsText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.DllListBox = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.UsersGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userBindingSource)).BeginInit();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // OperatingSystemListBox
            // 
            this.OperatingSystemListBox.FormattingEnabled = true;
            this.OperatingSystemListBox.HorizontalScrollbar = true;
            this.OperatingSystemListBox.Location = new System.Drawing.Point(7, 30);
            this.OperatingSystemListBox.Name = "OperatingSystemListBox";
            this.OperatingSystemListBox.Size = new System.Drawing.Size(580, 95);
            this.OperatingSystemListBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(7, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "Sistema operativo";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(7, 215);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(580, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Utenti";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ExecuteButton
            // 
            this.ExecuteButton.Location = new System.Drawing.Point(158, 5);
            this.ExecuteButton.Name = "ExecuteButton";
            this.ExecuteButton.Size = new System.Drawing.Size(130, 23);
            this.ExecuteButton.TabIndex = 0;
            this.ExecuteButton.Text = "&Esegui configurazione";
            this.ExecuteButton.UseVisualStyleBackColor = true;
            this.ExecuteButton.Click += new System.EventHandler(this.ExecuteButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(293, 5);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(130, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "&Chiudi";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // ResetRegistryButton
            // 
            this.ResetRegistryButton.Location = new System.Drawing.Point(5, 5);
            this.ResetRegistryButton.Name = "ResetRegistryButton";
            this.ResetRegistryButton.Size = new System.Drawing.Size(150, 23);
            this.ResetRegistryButton.TabIndex = 6;
            this.ResetRegistryButton.Text = "Cancella chiavi &temporanee";
            this.ResetRegistryButton.UseVisualStyleBackColor = true;
            this.ResetRegistryButton.Visible = false;
            this.ResetRegistryButton.Click += new System.EventHandler(this.ResetRegistryButton_Click);
            // 
            // UsersGrid
            // 
            this.UsersGrid.AllowUserToAddRows = false;
            this.UsersGrid.AllowUserToDeleteRows = false;
            this.UsersGrid.AllowUserToResizeRows = false;
            this.UsersGrid.AutoGenerateColumns = false;
            this.UsersGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.UsersGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.UsersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.UsersGrid.ColumnHeadersVisible = false;
            this.UsersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.UserName,
            this.FolderPath,
            this.IsCurrent,
            this.Result,
            this.IsCurrentAsText});
            this.UsersGrid.DataSource = this.userBindingSource;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.UsersGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this.UsersGrid.Location = new System.Drawing.Point(7, 235);
            this.UsersGrid.MultiSelect = false;
            this.UsersGrid.Name = "UsersGrid";
            this.UsersGrid.RowHeadersVisible = false;
            this.UsersGrid.Size = new System.Drawing.Size(580, 130);
            this.UsersGrid.TabIndex = 0;
            this.UsersGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.UsersGrid_CellFormatting);
            // 
            // Selected
            // 
            this.Selected.DataPropertyName = "Selected";
            this.Selected.HeaderText = "Seleziona";
            this.Selected.Name = "Selected";
            this.Selected.Width = 5;
            // 
            // UserName
            // 
            this.UserName.DataPropertyName = "Name";
            this.UserName.HeaderText = "Name";
            this.UserName.Name = "UserName";
            this.UserName.ReadOnly = true;
            this.UserName.Width = 5;
            // 
            // FolderPath
            // 
            this.FolderPath.DataPropertyName = "FolderPath";
            this.FolderPath.HeaderText = "FolderPath";
            this.FolderPath.Name = "FolderPath";
            this.FolderPath.ReadOnly = true;
            this.FolderPath.Width = 5;
            // 
            // IsCurrent
            // 
            this.IsCurrent.DataPropertyName = "IsCurrent";
            this.IsCurrent.HeaderText = "IsCurrent";
            this.IsCurrent.Name = "IsCurrent";
            this.IsCurrent.ReadOnly = true;
            this.IsCurrent.Visible = false;
            this.IsCurrent.Width = 5;
            // 
            // Result
            // 
            this.Result.DataPropertyName = "Result";
            this.Result.HeaderText = "Result";
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            this.Result.Width = 5;
            // 
            // IsCurrentAsText
            // 
            this.IsCurrentAsText.HeaderText = "Utente corrente";
            this.IsCurrentAsText.Name = "IsCurrentAsText";
            this.IsCurrentAsText.ReadOnly = true;
            this.IsCurrentAsText.Width = 5;
            // 
            // userBindingSource
            // 
            this.userBindingSource.DataSource = typeof(WebLabelingActiveXConfigurator.Data.User);
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.ExecuteButton);
            this.ButtonsPanel.Controls.Add(this.ResetRegistryButton);
            this.ButtonsPanel.Controls.Add(this.CloseButton);
            this.ButtonsPanel.Location = new System.Drawing.Point(7, 385);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(580, 35);
            this.ButtonsPanel.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(7, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(580, 20);
            this.label2.TabIndex = 8;
            this.label2.Text = "BRIRODOR Label Manager";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DllListBox
            // 
            this.DllListBox.FormattingEnabled = true;
            this.DllListBox.HorizontalScrollbar = true;
            this.DllListBox.Location = new System.Drawing.Point(7, 145);
            this.DllListBox.Name = "DllListBox";
            this.DllListBox.Size = new System.Drawing.Size(580, 69);
            this.DllListBox.TabIndex = 9;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(594, 432);
            this.Controls.Add(this.DllListBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OperatingSystemListBox);
            this.Controls.Add(this.UsersGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Web Labeling ActiveX Configurator";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.UsersGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userBindingSource)).EndInit();
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
