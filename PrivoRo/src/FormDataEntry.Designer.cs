namespace PrivoRo
{
    partial class FormDataEntry
    {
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataEntry));
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_Port = new System.Windows.Forms.ComboBox();
            this.textBox_PassCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.button_Advanced = new System.Windows.Forms.Button();
            this.groupBox_Advanced = new System.Windows.Forms.GroupBox();
            this.button_GetSerialNumber = new System.Windows.Forms.Button();
            this.label_SerialNumber = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label_Address = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.button_Test = new System.Windows.Forms.Button();
            this.toolTip_PortComboBox = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_TestButton = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_PassKeyEditBox = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_AdvancedButton = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_NameButton = new System.Windows.Forms.ToolTip(this.components);
            this.Button_placeholder_shrink = new System.Windows.Forms.Button();
            this.Button_placeholder_grow = new System.Windows.Forms.Button();
            this.groupBox_Advanced.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Ok
            // 
            resources.ApplyResources(this.button_Ok, "button_Ok");
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBox_Port
            // 
            this.comboBox_Port.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_Port, "comboBox_Port");
            this.comboBox_Port.Name = "comboBox_Port";
            // 
            // textBox_PassCode
            // 
            resources.ApplyResources(this.textBox_PassCode, "textBox_PassCode");
            this.textBox_PassCode.Name = "textBox_PassCode";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBox_Name
            // 
            resources.ApplyResources(this.textBox_Name, "textBox_Name");
            this.textBox_Name.Name = "textBox_Name";
            // 
            // button_Advanced
            // 
            resources.ApplyResources(this.button_Advanced, "button_Advanced");
            this.button_Advanced.Name = "button_Advanced";
            this.button_Advanced.UseVisualStyleBackColor = true;
            this.button_Advanced.Click += new System.EventHandler(this.button_Advanced_Click);
            // 
            // groupBox_Advanced
            // 
            this.groupBox_Advanced.Controls.Add(this.button_GetSerialNumber);
            this.groupBox_Advanced.Controls.Add(this.label_SerialNumber);
            this.groupBox_Advanced.Controls.Add(this.label5);
            this.groupBox_Advanced.Controls.Add(this.label_Address);
            this.groupBox_Advanced.Controls.Add(this.label4);
            this.groupBox_Advanced.Controls.Add(this.textBox_PassCode);
            this.groupBox_Advanced.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox_Advanced, "groupBox_Advanced");
            this.groupBox_Advanced.Name = "groupBox_Advanced";
            this.groupBox_Advanced.TabStop = false;
            // 
            // button_GetSerialNumber
            // 
            resources.ApplyResources(this.button_GetSerialNumber, "button_GetSerialNumber");
            this.button_GetSerialNumber.Name = "button_GetSerialNumber";
            this.button_GetSerialNumber.UseVisualStyleBackColor = true;
            this.button_GetSerialNumber.Click += new System.EventHandler(this.button_GetSerialNumber_Click);
            // 
            // label_SerialNumber
            // 
            resources.ApplyResources(this.label_SerialNumber, "label_SerialNumber");
            this.label_SerialNumber.Name = "label_SerialNumber";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label_Address
            // 
            resources.ApplyResources(this.label_Address, "label_Address");
            this.label_Address.Name = "label_Address";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // button_Test
            // 
            resources.ApplyResources(this.button_Test, "button_Test");
            this.button_Test.Name = "button_Test";
            this.button_Test.UseVisualStyleBackColor = true;
            this.button_Test.Click += new System.EventHandler(this.button_Test_Click);
            // 
            // toolTip_PortComboBox
            // 
            this.toolTip_PortComboBox.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip_PortComboBox_Popup);
            // 
            // toolTip_PassKeyEditBox
            // 
            this.toolTip_PassKeyEditBox.AutoPopDelay = 8000;
            this.toolTip_PassKeyEditBox.InitialDelay = 500;
            this.toolTip_PassKeyEditBox.ReshowDelay = 100;
            // 
            // Button_placeholder_shrink
            // 
            resources.ApplyResources(this.Button_placeholder_shrink, "Button_placeholder_shrink");
            this.Button_placeholder_shrink.Name = "Button_placeholder_shrink";
            this.Button_placeholder_shrink.UseVisualStyleBackColor = true;
            // 
            // Button_placeholder_grow
            // 
            resources.ApplyResources(this.Button_placeholder_grow, "Button_placeholder_grow");
            this.Button_placeholder_grow.Name = "Button_placeholder_grow";
            this.Button_placeholder_grow.UseVisualStyleBackColor = true;
            // 
            // FormDataEntry
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Button_placeholder_grow);
            this.Controls.Add(this.Button_placeholder_shrink);
            this.Controls.Add(this.button_Test);
            this.Controls.Add(this.groupBox_Advanced);
            this.Controls.Add(this.button_Advanced);
            this.Controls.Add(this.textBox_Name);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox_Port);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataEntry";
            this.groupBox_Advanced.ResumeLayout(false);
            this.groupBox_Advanced.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_Port;
        private System.Windows.Forms.TextBox textBox_PassCode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_Name;
        private System.Windows.Forms.Button button_Advanced;
        private System.Windows.Forms.GroupBox groupBox_Advanced;
        private System.Windows.Forms.Label label_Address;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button_GetSerialNumber;
        private System.Windows.Forms.Label label_SerialNumber;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button_Test;
        private System.Windows.Forms.ToolTip toolTip_PortComboBox;
        private System.Windows.Forms.ToolTip toolTip_TestButton;
        private System.Windows.Forms.ToolTip toolTip_PassKeyEditBox;
        private System.Windows.Forms.ToolTip toolTip_AdvancedButton;
        private System.Windows.Forms.ToolTip toolTip_NameButton;
        private System.Windows.Forms.Button Button_placeholder_shrink;
        private System.Windows.Forms.Button Button_placeholder_grow;
    }
}
