namespace SDK_COM_Switch
{
    partial class Form1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.button1 = new System.Windows.Forms.Button();
            this.caiButton = new System.Windows.Forms.RadioButton();
            this.ca310Button = new System.Windows.Forms.RadioButton();
            this.ca31032BitNotFoundLabel = new System.Windows.Forms.Label();
            this.ca31064BitNotFoundLabel = new System.Windows.Forms.Label();
            this.diffDllSetLabel = new System.Windows.Forms.Label();
            this.dllMismatchLabel = new System.Windows.Forms.Label();
            this.sdk32filemissing = new System.Windows.Forms.Label();
            this.sdk64filemissing = new System.Windows.Forms.Label();
            this.regfail = new System.Windows.Forms.Label();
            this.registrationError = new System.Windows.Forms.Label();
            this.regUpdatedLabel = new System.Windows.Forms.Label();
            this.missingx64 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // caiButton
            // 
            resources.ApplyResources(this.caiButton, "caiButton");
            this.caiButton.Name = "caiButton";
            this.caiButton.UseVisualStyleBackColor = true;
            this.caiButton.CheckedChanged += new System.EventHandler(this.caiButton_CheckedChanged);
            // 
            // ca310Button
            // 
            resources.ApplyResources(this.ca310Button, "ca310Button");
            this.ca310Button.Name = "ca310Button";
            this.ca310Button.UseVisualStyleBackColor = true;
            this.ca310Button.CheckedChanged += new System.EventHandler(this.ca310Button_CheckedChanged);
            // 
            // ca31032BitNotFoundLabel
            // 
            resources.ApplyResources(this.ca31032BitNotFoundLabel, "ca31032BitNotFoundLabel");
            this.ca31032BitNotFoundLabel.Name = "ca31032BitNotFoundLabel";
            // 
            // ca31064BitNotFoundLabel
            // 
            resources.ApplyResources(this.ca31064BitNotFoundLabel, "ca31064BitNotFoundLabel");
            this.ca31064BitNotFoundLabel.Name = "ca31064BitNotFoundLabel";
            // 
            // diffDllSetLabel
            // 
            resources.ApplyResources(this.diffDllSetLabel, "diffDllSetLabel");
            this.diffDllSetLabel.Name = "diffDllSetLabel";
            // 
            // dllMismatchLabel
            // 
            resources.ApplyResources(this.dllMismatchLabel, "dllMismatchLabel");
            this.dllMismatchLabel.Name = "dllMismatchLabel";
            // 
            // sdk32filemissing
            // 
            resources.ApplyResources(this.sdk32filemissing, "sdk32filemissing");
            this.sdk32filemissing.Name = "sdk32filemissing";
            // 
            // sdk64filemissing
            // 
            resources.ApplyResources(this.sdk64filemissing, "sdk64filemissing");
            this.sdk64filemissing.Name = "sdk64filemissing";
            // 
            // regfail
            // 
            resources.ApplyResources(this.regfail, "regfail");
            this.regfail.Name = "regfail";
            // 
            // registrationError
            // 
            resources.ApplyResources(this.registrationError, "registrationError");
            this.registrationError.Name = "registrationError";
            // 
            // regUpdatedLabel
            // 
            resources.ApplyResources(this.regUpdatedLabel, "regUpdatedLabel");
            this.regUpdatedLabel.Name = "regUpdatedLabel";
            // 
            // missingx64
            // 
            resources.ApplyResources(this.missingx64, "missingx64");
            this.missingx64.Name = "missingx64";
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.missingx64);
            this.Controls.Add(this.registrationError);
            this.Controls.Add(this.regfail);
            this.Controls.Add(this.sdk64filemissing);
            this.Controls.Add(this.sdk32filemissing);
            this.Controls.Add(this.dllMismatchLabel);
            this.Controls.Add(this.diffDllSetLabel);
            this.Controls.Add(this.ca31064BitNotFoundLabel);
            this.Controls.Add(this.ca31032BitNotFoundLabel);
            this.Controls.Add(this.regUpdatedLabel);
            this.Controls.Add(this.ca310Button);
            this.Controls.Add(this.caiButton);
            this.Controls.Add(this.button1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RadioButton caiButton;
        private System.Windows.Forms.RadioButton ca310Button;
        private System.Windows.Forms.Label ca31032BitNotFoundLabel;
        private System.Windows.Forms.Label ca31064BitNotFoundLabel;
        private System.Windows.Forms.Label diffDllSetLabel;
        private System.Windows.Forms.Label dllMismatchLabel;
        private System.Windows.Forms.Label sdk32filemissing;
        private System.Windows.Forms.Label sdk64filemissing;
        private System.Windows.Forms.Label regfail;
        private System.Windows.Forms.Label registrationError;
        private System.Windows.Forms.Label regUpdatedLabel;
        private System.Windows.Forms.Label missingx64;
    }
}
