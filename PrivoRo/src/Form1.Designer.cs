using System.ComponentModel;
using System.Resources;

namespace PrivoRo {
    partial class Form1 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            this.button1 = new System.Windows.Forms.Button();
            this.listView_Connections = new System.Windows.Forms.ListView();
            this.button_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // listView_Connections
            // 
            resources.ApplyResources(this.listView_Connections, "listView_Connections");
            this.listView_Connections.MultiSelect = false;
            this.listView_Connections.Name = "listView_Connections";
            this.listView_Connections.UseCompatibleStateImageBehavior = false;
            this.listView_Connections.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_Connections_MouseDoubleClick);
            this.listView_Connections.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView_Connections_MouseClick);
            this.listView_Connections.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_Connections_MouseDown);
            this.listView_Connections.SelectedIndexChanged += new System.EventHandler(this.listView_Connections_SelectedIndexChanged);
            this.listView_Connections.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_Connections_ItemCheck);
            this.listView_Connections.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_Connections_KeyDown);
            // 
            // button_Close
            // 
            resources.ApplyResources(this.button_Close, "button_Close");
            this.button_Close.Name = "button_Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.listView_Connections);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ListView listView_Connections;
        private System.Windows.Forms.Button button_Close;
    }
}
