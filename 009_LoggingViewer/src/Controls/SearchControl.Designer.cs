namespace LoggingViewer.Controls
{
    partial class SearchControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchControl));
            this.gbSearch = new System.Windows.Forms.GroupBox();
            this.btnFindAll = new System.Windows.Forms.Button();
            this.cbExactMatch = new System.Windows.Forms.CheckBox();
            this.cbSearchIn = new System.Windows.Forms.ComboBox();
            this.lblSearchFor = new System.Windows.Forms.Label();
            this.btnSearchNext = new System.Windows.Forms.Button();
            this.btnSearchPrev = new System.Windows.Forms.Button();
            this.tbSearchFor = new System.Windows.Forms.TextBox();
            this.lblSearchIn = new System.Windows.Forms.Label();
            this.gbSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSearch
            // 
            this.gbSearch.Controls.Add(this.btnFindAll);
            this.gbSearch.Controls.Add(this.cbExactMatch);
            this.gbSearch.Controls.Add(this.cbSearchIn);
            this.gbSearch.Controls.Add(this.lblSearchFor);
            this.gbSearch.Controls.Add(this.btnSearchNext);
            this.gbSearch.Controls.Add(this.btnSearchPrev);
            this.gbSearch.Controls.Add(this.tbSearchFor);
            this.gbSearch.Controls.Add(this.lblSearchIn);
            resources.ApplyResources(this.gbSearch, "gbSearch");
            this.gbSearch.Name = "gbSearch";
            this.gbSearch.TabStop = false;
            // 
            // btnFindAll
            // 
            resources.ApplyResources(this.btnFindAll, "btnFindAll");
            this.btnFindAll.Name = "btnFindAll";
            this.btnFindAll.UseVisualStyleBackColor = true;
            this.btnFindAll.Click += new System.EventHandler(this.btnFindAll_Click);
            // 
            // cbExactMatch
            // 
            resources.ApplyResources(this.cbExactMatch, "cbExactMatch");
            this.cbExactMatch.Name = "cbExactMatch";
            this.cbExactMatch.UseVisualStyleBackColor = true;
            // 
            // cbSearchIn
            // 
            resources.ApplyResources(this.cbSearchIn, "cbSearchIn");
            this.cbSearchIn.DisplayMember = "HeaderText";
            this.cbSearchIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSearchIn.FormattingEnabled = true;
            this.cbSearchIn.Name = "cbSearchIn";
            this.cbSearchIn.ValueMember = "DisplayIndex";
            // 
            // lblSearchFor
            // 
            resources.ApplyResources(this.lblSearchFor, "lblSearchFor");
            this.lblSearchFor.Name = "lblSearchFor";
            // 
            // btnSearchNext
            // 
            resources.ApplyResources(this.btnSearchNext, "btnSearchNext");
            this.btnSearchNext.Name = "btnSearchNext";
            this.btnSearchNext.UseVisualStyleBackColor = true;
            this.btnSearchNext.Click += new System.EventHandler(this.btnSearchNext_Click);
            // 
            // btnSearchPrev
            // 
            resources.ApplyResources(this.btnSearchPrev, "btnSearchPrev");
            this.btnSearchPrev.Name = "btnSearchPrev";
            this.btnSearchPrev.UseVisualStyleBackColor = true;
            this.btnSearchPrev.Click += new System.EventHandler(this.btnSearchPrev_Click);
            // 
            // tbSearchFor
            // 
            resources.ApplyResources(this.tbSearchFor, "tbSearchFor");
            this.tbSearchFor.Name = "tbSearchFor";
            this.tbSearchFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearchFor_KeyDown);
            // 
            // lblSearchIn
            // 
            resources.ApplyResources(this.lblSearchIn, "lblSearchIn");
            this.lblSearchIn.Name = "lblSearchIn";
            // 
            // SearchControl
            // 
            this.Controls.Add(this.gbSearch);
            this.Name = "SearchControl";
            resources.ApplyResources(this, "$this");
            this.gbSearch.ResumeLayout(false);
            this.gbSearch.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbSearch;
        private System.Windows.Forms.CheckBox cbExactMatch;
        private System.Windows.Forms.Label lblSearchIn;
        private System.Windows.Forms.ComboBox cbSearchIn;
        private System.Windows.Forms.Label lblSearchFor;
        private System.Windows.Forms.Button btnSearchNext;
        private System.Windows.Forms.Button btnSearchPrev;
        private System.Windows.Forms.TextBox tbSearchFor;
        private System.Windows.Forms.Button btnFindAll;
    }
}
