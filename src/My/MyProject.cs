/*
 * Gives lazily created single instances of the application object and of the two forms through the
 * static Application and Forms properties. Each property reads a ThreadSafeObjectProvider, whose
 * thread-static field holds one instance per thread, created on its first read there. MyForms then
 * keeps one PWRmgr and one Form1 in public fields and builds a replacement only when the field is
 * null or its form is disposed, so repeated reads on one thread return the same live form.
 */
namespace PWRmgr.My
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;

    [StandardModule, HideModuleName, GeneratedCode("MyTemplate", "11.0.0.0")]
    internal sealed class MyProject
    {
        private static readonly MyProject.ThreadSafeObjectProvider<MyApplication> m_MyApplicationObjectProvider = new MyProject.ThreadSafeObjectProvider<MyApplication>();
        private static MyProject.ThreadSafeObjectProvider<MyForms> m_MyFormsObjectProvider = new MyProject.ThreadSafeObjectProvider<MyForms>();

        internal static MyApplication Application
        {
            [DebuggerHidden]
            get
            {
                return m_MyApplicationObjectProvider.GetInstance;
            }
        }

        internal static MyForms Forms
        {
            [DebuggerHidden]
            get
            {
                return m_MyFormsObjectProvider.GetInstance;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), MyGroupCollection("System.Windows.Forms.Form", "Create__Instance__", "Dispose__Instance__", "My.MyProject.Forms")]
        internal sealed class MyForms
        {
            public global::PWRmgr.PWRmgr m_PWRmgr;
            public Form1 m_Form1;

            [DebuggerHidden]
            private static T Create__Instance__<T>(T Instance) where T : Form, new()
            {
                // A disposed form is not reused: the next read of PWRmgr or Form1 builds a new
                // one, so code still holding the old reference and code reading the property can
                // then see different forms.
                if ((Instance == null) || Instance.IsDisposed)
                {
                    return Activator.CreateInstance<T>();
                }
                return Instance;
            }

            public global::PWRmgr.PWRmgr PWRmgr
            {
                [DebuggerHidden]
                get
                {
                    this.m_PWRmgr = Create__Instance__<global::PWRmgr.PWRmgr>(this.m_PWRmgr);
                    return this.m_PWRmgr;
                }
            }

            public Form1 Form1
            {
                [DebuggerHidden]
                get
                {
                    this.m_Form1 = Create__Instance__<Form1>(this.m_Form1);
                    return this.m_Form1;
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal sealed class ThreadSafeObjectProvider<T> where T : new()
        {
            /// <summary>
            /// ThreadStatic on a static field of a generic class gives one slot per thread for each
            /// T, so a second thread reading Application or Forms gets its own MyApplication or
            /// MyForms, not the main thread's.
            /// </summary>
            [ThreadStatic]
            private static T m_ThreadStaticValue;

            internal T GetInstance
            {
                [DebuggerHidden]
                get
                {
                    if (m_ThreadStaticValue == null)
                    {
                        m_ThreadStaticValue = Activator.CreateInstance<T>();
                    }
                    return m_ThreadStaticValue;
                }
            }
        }
    }
}
