namespace PWRmgr
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using Timer = System.Windows.Forms.Timer;

    [DesignerGenerated]
    public partial class PWRmgr : Form
    {
        /// <summary>
        /// Raw text of the three schedule files. The tick handlers read only characters 1–4, as two
        /// hour digits and two minute digits. Form1 also reads characters 7–10 of rstDOCtext.
        /// Std_Rst_Re replaces all three every second.
        /// </summary>
        public string rstDOCtext;
        public string stdDOCtext;
        public string std2DOCtext;
        /// <summary>
        /// Progress flags shared by rst_Tick and std_Tick. Each moves from 0 to 1 on its timer's
        /// first tick, and alwNEXTkey1 is later raised to 2 so the marker file is written only
        /// once.
        /// </summary>
        public int alwNEXTkey1;
        public int alwNEXTkey2;
        private IContainer components;
        [AccessedThroughProperty("rst")]
        private Timer _rst;
        [AccessedThroughProperty("std")]
        private Timer _std;
        [AccessedThroughProperty("wait_to_restart")]
        private Timer _wait_to_restart;
        [AccessedThroughProperty("Timer1")]
        private Timer _Timer1;
        [AccessedThroughProperty("Std_Rst_Re")]
        private Timer _Std_Rst_Re;

        /// <summary>
        /// Attaches the handlers and reads two schedule files before InitializeComponent enables
        /// the timers. A missing file makes ReadAllText throw here, before the form is built.
        /// std2DOCtext stays null until PWRmgr_Load or a Std_Rst_Re tick reads it.
        /// </summary>
        public PWRmgr()
        {
            base.Load += new EventHandler(this.PWRmgr_Load);
            base.Shown += new EventHandler(this.PWRmgr_Shown);
            this.rstDOCtext = File.ReadAllText(Application.StartupPath + @"\lib\user\pwrtm.rst.dll");
            this.stdDOCtext = File.ReadAllText(Application.StartupPath + @"\lib\user\pwrtm.std.dll");
            this.alwNEXTkey1 = 0;
            this.alwNEXTkey2 = 0;
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void PWRmgr_Load(object sender, EventArgs e)
        {
            // Errors in the startup checks fall into the catch, which disposes the form. With no
            // command-line argument at all, CommandLineArgs[0] throws and takes this path.
            ProjectData.ClearProjectError();
            try
            {
                // Only an argument starting with "alwstart" keeps the scheduler running. Plain
                // "alwstart" logs a startup message, while longer arguments are decided by their
                // ninth character.
                if (Operators.CompareString(Strings.Mid(My.MyProject.Application.CommandLineArgs[0], 1, 8), "alwstart", false) == 0)
                {
                    // Dir returns an empty string when the file is absent, so the second shutdown
                    // file is created with the text "1150" before it is read.
                    if (Operators.CompareString(FileSystem.Dir(Application.StartupPath + @"\lib\user\pwrtm.std2.dll", FileAttribute.Normal), "", false) == 0)
                    {
                        File.WriteAllText(Application.StartupPath + @"\lib\user\pwrtm.std2.dll", "1150");
                    }
                    this.std2DOCtext = File.ReadAllText(Application.StartupPath + @"\lib\user\pwrtm.std2.dll");
                    if (My.MyProject.Application.CommandLineArgs[0].Length > 8)
                    {
                        // A ninth character of "1" disables both schedule timers, logs through
                        // eventlogsmgr.exe and runs shutdown immediately. "0" only disposes the
                        // form. Any other character leaves the timers running and logs nothing.
                        string Expression = Strings.Mid(My.MyProject.Application.CommandLineArgs[0], 9, 1);
                        if (Operators.CompareString(Expression, "1", false) == 0)
                        {
                            this.rst.Enabled = false;
                            this.std.Enabled = false;
                            // Characters 12–13 choose restart when they equal "重启". Anything else,
                            // including an argument too short to reach them, falls to the shutdown
                            // branch. Characters 10–11 are not examined.
                            if (Operators.CompareString(Strings.Mid(My.MyProject.Application.CommandLineArgs[0], 12, 2), "重启", false) == 0)
                            {
                                string info = Application.ProductName + "执行重启命令";
                                Process.Start(Application.StartupPath + @"\eventlogsmgr.exe", info);
                                // Passes only the command and window style 0 (hidden) to the
                                // late-bound wscript.shell Run. The trailing true tells the binder
                                // to ignore Run's return value.
                                NewLateBinding.LateCall(Interaction.CreateObject("wscript.shell", ""), null, "run", new object[] { "cmd.exe /c shutdown /r /t 0", 0 }, null, null, null, true);
                            }
                            else
                            {
                                string str = Application.ProductName + "执行关机命令";
                                Process.Start(Application.StartupPath + @"\eventlogsmgr.exe", str);
                                NewLateBinding.LateCall(Interaction.CreateObject("wscript.shell", ""), null, "run", new object[] { "cmd.exe /c shutdown /s /t 0", 0 }, null, null, null, true);
                            }
                            base.Dispose();
                        }
                        else if (Operators.CompareString(Expression, "0", false) == 0)
                        {
                            base.Dispose();
                        }
                    }
                    else
                    {
                        // Writes a startup entry through eventlogsmgr.exe and then leaves the
                        // timers running.
                        string str2 = Application.ProductName + "正在启动";
                        Process.Start(Application.StartupPath + @"\eventlogsmgr.exe", str2);
                    }
                }
                else
                {
                    base.Dispose();
                }
            }
            catch (Exception exception1)
            {
                // Any failure, including a missing file or a missing argument, ends in Dispose
                // rather than an error dialog.
                ProjectData.SetProjectError(exception1);
                base.Dispose();
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Hides the window as soon as it is first shown. Together with Opacity 0, no taskbar entry
        /// and the minimized state, this keeps it out of sight while the timers run.
        /// </summary>
        private void PWRmgr_Shown(object sender, EventArgs e)
        {
            base.Hide();
        }

        private void rst_Tick(object sender, EventArgs e)
        {
            // Minutes since midnight: 14:05 gives 845. A file beginning "1405" gives 14*60+5 = 845
            // and matches on every 500 ms tick during that minute.
            int num = (DateAndTime.Now.Hour * 60) + DateAndTime.Now.Minute;
            if (((Conversions.ToDouble(Strings.Mid(this.rstDOCtext, 1, 2)) * 60.0) + Conversions.ToDouble(Strings.Mid(this.rstDOCtext, 3, 2))) == num)
            {
                string Prompt = "即将重启";
                Color color = ColorTranslator.FromHtml("#0078d7");
                int optionssize = 1;
                // Pads the prompt length to two digits, so the four-character prompt gives "04".
                string promptLength = Conversions.ToString(Prompt.Length);
                if (Operators.ConditionalCompareObjectLess(Conversion.Int(promptLength), 10, false))
                {
                    promptLength = "0" + promptLength;
                }
                // Pads each colour channel to three digits. #0078d7 gives R 0, G 120 and B 215,
                // which become "000", "120" and "215".
                string red = "";
                if (color.R < 10)
                {
                    red = "00" + color.R.ToString();
                }
                else if (color.R < 100)
                {
                    red = "0" + color.R.ToString();
                }
                else
                {
                    red = color.R.ToString();
                }
                string green = "";
                if (color.G < 10)
                {
                    green = "00" + color.G.ToString();
                }
                else if (color.G < 100)
                {
                    green = "0" + color.G.ToString();
                }
                else
                {
                    green = color.G.ToString();
                }
                string blue = "";
                if (color.B < 10)
                {
                    blue = "00" + color.B.ToString();
                }
                else if (color.B < 100)
                {
                    blue = "0" + color.B.ToString();
                }
                else
                {
                    blue = color.B.ToString();
                }
                // Builds a fixed-width head followed by free text: two digits of length, nine
                // digits of colour, one option digit, then the prompt and the product name. Here
                // that is "04000120215" + "1" + prompt + name.
                string argument = promptLength + red + green + blue + optionssize + Prompt + Application.ProductName;
                Process.Start(Application.StartupPath + @"\QSNbox.exe", argument);
                // Blocks the UI thread for one minute, so the next tick falls in a later minute
                // and the prompt is not started again. Every timer on this thread stalls
                // meanwhile.
                Thread.Sleep(60000);
            }
            // Marks that rst has ticked at least once. Because it only acts when the value is 0,
            // it leaves the 2 set by std_Tick unchanged.
            if (this.alwNEXTkey1 == 0)
            {
                this.alwNEXTkey1 = 1;
            }
        }

        private void std_Tick(object sender, EventArgs e)
        {
            // num is computed once, before both checks. When stdDOCtext and std2DOCtext hold the
            // same time, both prompts start, the second one after the first 60-second sleep.
            int num = (DateAndTime.Now.Hour * 60) + DateAndTime.Now.Minute;
            if (((Conversions.ToDouble(Strings.Mid(this.stdDOCtext, 1, 2)) * 60.0) + Conversions.ToDouble(Strings.Mid(this.stdDOCtext, 3, 2))) == num)
            {
                string Prompt = "即将关机";
                Color color = ColorTranslator.FromHtml("#0078d7");
                int optionssize = 1;
                string promptLength = Conversions.ToString(Prompt.Length);
                if (Operators.ConditionalCompareObjectLess(Conversion.Int(promptLength), 10, false))
                {
                    promptLength = "0" + promptLength;
                }
                string red = "";
                if (color.R < 10)
                {
                    red = "00" + color.R.ToString();
                }
                else if (color.R < 100)
                {
                    red = "0" + color.R.ToString();
                }
                else
                {
                    red = color.R.ToString();
                }
                string green = "";
                if (color.G < 10)
                {
                    green = "00" + color.G.ToString();
                }
                else if (color.G < 100)
                {
                    green = "0" + color.G.ToString();
                }
                else
                {
                    green = color.G.ToString();
                }
                string blue = "";
                if (color.B < 10)
                {
                    blue = "00" + color.B.ToString();
                }
                else if (color.B < 100)
                {
                    blue = "0" + color.B.ToString();
                }
                else
                {
                    blue = color.B.ToString();
                }
                string argument = promptLength + red + green + blue + optionssize + Prompt + Application.ProductName;
                Process.Start(Application.StartupPath + @"\QSNbox.exe", argument);
                Thread.Sleep(60000);
            }
            // std2DOCtext is first assigned on the "alwstart" path in PWRmgr_Load; every other path
            // disposes the form first.
            if (((Conversions.ToDouble(Strings.Mid(this.std2DOCtext, 1, 2)) * 60.0) + Conversions.ToDouble(Strings.Mid(this.std2DOCtext, 3, 2))) == num)
            {
                string Prompt = "即将关机";
                Color color = ColorTranslator.FromHtml("#0078d7");
                int optionssize = 1;
                string promptLength = Conversions.ToString(Prompt.Length);
                if (Operators.ConditionalCompareObjectLess(Conversion.Int(promptLength), 10, false))
                {
                    promptLength = "0" + promptLength;
                }
                string red = "";
                if (color.R < 10)
                {
                    red = "00" + color.R.ToString();
                }
                else if (color.R < 100)
                {
                    red = "0" + color.R.ToString();
                }
                else
                {
                    red = color.R.ToString();
                }
                string green = "";
                if (color.G < 10)
                {
                    green = "00" + color.G.ToString();
                }
                else if (color.G < 100)
                {
                    green = "0" + color.G.ToString();
                }
                else
                {
                    green = color.G.ToString();
                }
                string blue = "";
                if (color.B < 10)
                {
                    blue = "00" + color.B.ToString();
                }
                else if (color.B < 100)
                {
                    blue = "0" + color.B.ToString();
                }
                else
                {
                    blue = color.B.ToString();
                }
                string argument = promptLength + red + green + blue + optionssize + Prompt + Application.ProductName;
                Process.Start(Application.StartupPath + @"\QSNbox.exe", argument);
                Thread.Sleep(60000);
            }
            if (this.alwNEXTkey2 == 0)
            {
                this.alwNEXTkey2 = 1;
            }
            // Once both timers have ticked, writes the current time to
            // liveport\PWRmgr_alwNEXTkey.dll. Raising alwNEXTkey1 to 2 keeps the sum at 3 from
            // then on, so the write happens once. If std ticks before rst, the write comes on
            // std's first tick after rst has ticked.
            if ((this.alwNEXTkey1 + this.alwNEXTkey2) == 2)
            {
                File.WriteAllText(Application.StartupPath + @"\liveport\PWRmgr_alwNEXTkey.dll", Conversions.ToString(DateAndTime.Now));
                this.alwNEXTkey1 = 2;
            }
        }

        /// <summary>
        /// Resumes both schedule timers and stops itself, so with its 60000 ms interval it acts
        /// once, one minute after it is enabled.
        /// </summary>
        private void wait_to_restart_Tick(object sender, EventArgs e)
        {
            this.rst.Enabled = true;
            this.std.Enabled = true;
            this.wait_to_restart.Enabled = false;
        }

        /// <summary>
        /// Fires every second and reads the three schedule files again, so a time changed while
        /// the program runs takes effect.
        /// </summary>
        private void Std_Rst_Re_Tick(object sender, EventArgs e)
        {
            // A missing or locked file makes ReadAllText throw inside this tick handler.
            this.rstDOCtext = File.ReadAllText(Application.StartupPath + @"\lib\user\pwrtm.rst.dll");
            this.stdDOCtext = File.ReadAllText(Application.StartupPath + @"\lib\user\pwrtm.std.dll");
            this.std2DOCtext = File.ReadAllText(Application.StartupPath + @"\lib\user\pwrtm.std2.dll");
        }

        /// <summary>
        /// components owns all five timers, so disposing it releases them before the base form is
        /// disposed.
        /// </summary>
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
        /// rst and std poll twice a second so that no scheduled minute is missed, and Std_Rst_Re
        /// reloads the files every second. wait_to_restart and Timer1 start disabled. The form is
        /// black, has no control box, is fully transparent and starts minimized.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rst = new System.Windows.Forms.Timer(this.components);
            this.std = new System.Windows.Forms.Timer(this.components);
            this.wait_to_restart = new System.Windows.Forms.Timer(this.components);
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.Std_Rst_Re = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.rst.Enabled = true;
            this.rst.Interval = 500;
            this.std.Enabled = true;
            this.std.Interval = 500;
            this.wait_to_restart.Interval = 60000;
            this.Timer1.Interval = 60000;
            this.Std_Rst_Re.Enabled = true;
            this.Std_Rst_Re.Interval = 1000;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(0x11c, 0x105);
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PWRmgr";
            this.Opacity = 0.0;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "PWRmgr";
            this.WindowState = FormWindowState.Minimized;
            this.ResumeLayout(false);
        }

        internal virtual Timer rst
        {
            get
            {
                return this._rst;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old timer is unhooked before the new one is stored, so
                // exactly one handler stays attached.
                EventHandler handler = new EventHandler(this.rst_Tick);
                Timer timer = this._rst;
                if (timer != null)
                {
                    timer.Tick -= handler;
                }
                this._rst = value;
                timer = this._rst;
                if (timer != null)
                {
                    timer.Tick += handler;
                }
            }
        }

        internal virtual Timer std
        {
            get
            {
                return this._std;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Rebinds the handler the same way as rst, so the assignment in
                // InitializeComponent is what connects std_Tick.
                EventHandler handler = new EventHandler(this.std_Tick);
                Timer timer = this._std;
                if (timer != null)
                {
                    timer.Tick -= handler;
                }
                this._std = value;
                timer = this._std;
                if (timer != null)
                {
                    timer.Tick += handler;
                }
            }
        }

        internal virtual Timer wait_to_restart
        {
            get
            {
                return this._wait_to_restart;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.wait_to_restart_Tick);
                Timer timer = this._wait_to_restart;
                if (timer != null)
                {
                    timer.Tick -= handler;
                }
                this._wait_to_restart = value;
                timer = this._wait_to_restart;
                if (timer != null)
                {
                    timer.Tick += handler;
                }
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
                this._Timer1 = value;
            }
        }

        internal virtual Timer Std_Rst_Re
        {
            get
            {
                return this._Std_Rst_Re;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.Std_Rst_Re_Tick);
                Timer timer = this._Std_Rst_Re;
                if (timer != null)
                {
                    timer.Tick -= handler;
                }
                this._Std_Rst_Re = value;
                timer = this._Std_Rst_Re;
                if (timer != null)
                {
                    timer.Tick += handler;
                }
            }
        }
    }
}
