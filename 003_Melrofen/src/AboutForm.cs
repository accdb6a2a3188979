/*
 * Shows a fixed-size about dialog whose link label opens a web page. Its single button closes the
 * dialog with OK for both Enter and Escape, because it is both the accept and the cancel button.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

class AboutForm : Form{
		private System.ComponentModel.IContainer components;
		private LinkLabel linkLabel;
		private Button okButton;
		public AboutForm(){
			InitializeComponent();
		}


		private void OnLinkClicked(object sender,LinkLabelLinkClickedEventArgs e){
				try{
						Process.Start("http://vendor.example/");
				}catch{
				}
		}
		/// <summary>
		/// Gives the button focus when the dialog opens.
		/// </summary>
		private void AboutForm_Load(object sender,EventArgs e){
				this.okButton.Select();
		}
		protected override void Dispose(Boolean disposing){
			if(disposing&&components!=null){
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent(){
				var resources=new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
				this.linkLabel=new System.Windows.Forms.LinkLabel();
				this.okButton=new System.Windows.Forms.Button();
				this.SuspendLayout();
				this.linkLabel.AutoSize=true;
				this.linkLabel.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right)));
				this.linkLabel.Location=new System.Drawing.Point(12,12);
				this.linkLabel.Name="linkLabel";
				this.linkLabel.Size=new System.Drawing.Size(402,67);
				this.linkLabel.TabIndex=0;
				this.linkLabel.TabStop=true;
				this.linkLabel.Text=resources.GetString("uText");
				this.linkLabel.UseCompatibleTextRendering=true;
				this.linkLabel.AutoEllipsis=true;
				this.linkLabel.LinkArea=new System.Windows.Forms.LinkArea(189,27);
				this.linkLabel.LinkClicked+=new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
				// 
				// okButton
				// 
				this.okButton.Anchor=System.Windows.Forms.AnchorStyles.Bottom;
				this.okButton.DialogResult=System.Windows.Forms.DialogResult.OK;
				this.okButton.Location=new System.Drawing.Point(192,149);
				this.okButton.Name="okButton";
				this.okButton.Size=new System.Drawing.Size(75, 23);
				this.okButton.TabIndex=1;
				this.okButton.Text="У&лечь";
				this.okButton.UseVisualStyleBackColor=true;
				this.AcceptButton=this.okButton;
				this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
				this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
				this.CancelButton=this.okButton;
				this.ClientSize=new System.Drawing.Size(459,184);
				this.Icon = ((System.Drawing.Icon)resources.GetObject("$this.Icon"));
				this.StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
				this.Controls.Add(this.okButton);
				this.Controls.Add(this.linkLabel);
				this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name="AboutForm";
				this.ResumeLayout(false);
				this.PerformLayout();
				this.Text="Об&Unity TextDiff";
				this.Load+=new System.EventHandler(this.AboutForm_Load);
		}
}
