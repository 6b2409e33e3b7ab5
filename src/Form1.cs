/*
 * Shows the restart time from the hidden PWRmgr form's rstDOCtext as minutes since midnight. Form1
 * keeps no state of its own: each Timer1 tick recomputes the first two labels from the text that
 * PWRmgr keeps reloading, so the display follows changes to the file.
 */
namespace PWRmgr
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    [DesignerGenerated]
    public class Form1 : Form
    {
        /// <summary>
        /// Owns Timer1 because the timer is created with this container, so disposing it in Dispose
        /// also releases the timer.
        /// </summary>
        private IContainer components;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("Label2")]
        private Label _Label2;
        [AccessedThroughProperty("Label3")]
        private Label _Label3;
        [AccessedThroughProperty("Label4")]
        private Label _Label4;
        [AccessedThroughProperty("Timer1")]
        private Timer _Timer1;

        public Form1()
        {
            this.InitializeComponent();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Stacks the four labels 12 pixels apart from the top-left corner. Timer1 is enabled from
        /// the start with a 1 ms interval, so Timer1_Tick runs as often as the UI thread allows.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(12, 9);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(41, 12);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "Label1";
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(12, 0x15);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(41, 12);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "Label2";
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(12, 0x21);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(41, 12);
            this.Label3.TabIndex = 2;
            this.Label3.Text = "Label3";
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(12, 0x2d);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(41, 12);
            this.Label4.TabIndex = 3;
            this.Label4.Text = "Label4";
            this.Timer1.Enabled = true;
            this.Timer1.Interval = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0x21f, 0xd3);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal virtual Label Label1
        {
            get
            {
                return this._Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label1 = value;
            }
        }

        internal virtual Label Label2
        {
            get
            {
                return this._Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label2 = value;
            }
        }

        internal virtual Label Label3
        {
            get
            {
                return this._Label3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label3 = value;
            }
        }

        internal virtual Label Label4
        {
            get
            {
                return this._Label4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label4 = value;
            }
        }

        internal virtual Timer Timer1
        {
            get
            {
                return this._Timer1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Moves the Tick handler from the old timer to the new one, so the assignment in
                // InitializeComponent is what connects Timer1_Tick.
                EventHandler handler = new EventHandler(this.Timer1_Tick);
                Timer timer = this._Timer1;
                if (timer != null)
                {
                    timer.Tick -= handler;
                }
                this._Timer1 = value;
                timer = this._Timer1;
                if (timer != null)
                {
                    timer.Tick += handler;
                }
            }
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            this.Label1.Text = Conversions.ToString((Conversions.ToDouble(Strings.Mid(My.MyProject.Forms.PWRmgr.rstDOCtext, 1, 2)) * 60.0) + Conversions.ToDouble(Strings.Mid(My.MyProject.Forms.PWRmgr.rstDOCtext, 3, 2)));
            this.Label2.Text = Conversions.ToString((Conversions.ToDouble(Strings.Mid(My.MyProject.Forms.PWRmgr.rstDOCtext, 7, 2)) * 60.0) + Conversions.ToDouble(Strings.Mid(My.MyProject.Forms.PWRmgr.rstDOCtext, 9, 2)));
        }
    }
}
