using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using IXVOTEC.MSRP.EditorExample;
using IXVOTEC.MSRP.EditorFramework;
using IXVOTEC.MSRP.MSRPCommonSupportLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EditorFramework.Tests
{
    // The example's main form, as the start joins it, opened on the sample data. Dispose drops pending edits.
    internal sealed class Host : IDisposable
    {
        public readonly frmMain Form;

        private Host(string seam)
        {
            // the code joins file names to the program folder as Windows gives it, with a closing separator
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/"))
            {
                // ApplicationBase is set on the setup record the domain holds, reached through a
                // non-public property. The check above keeps a second separator from being added.
                AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory + "/";
            }
            Form = new frmMain();
            Form.Show();
            // Lets the form's load and first paint run before layers are opened on it.
            Application.DoEvents();
            // A null seam leaves the map without seam layers. A named seam must open, or the test
            // stops here.
            if (seam != null)
                Assert.True(Controller.OpenCoalSeamMapLayers(seam, ""));
            Application.DoEvents();
        }

        public static Host Start(string seam = "M3") { return new Host(seam); }

        public IEditorBus Bus { get { return Form.EditorBus; } }
        public EditorControllerUICtrl Controller { get { return Form.editorControllerUICtrl1; } }
        public ESRI.ArcGIS.Controls.AxMapControl Map { get { return Form.axMapControl1; } }
        public static IWorkspaceEdit Workspace { get { return (IWorkspaceEdit)SdeGDBManager.Instance.CurSdeWorkspace; } }

        // the controller's toolbar item held in the field of that name (two items share the name "tsbAttribute")
        public ToolStripItem Button(string name) { return Edit.Field<ToolStripItem>(Controller, name); }
        /// <summary>
        /// Throws InvalidCastException when the named item is not a combo box.
        /// </summary>
        public ToolStripComboBox Combo(string name) { return (ToolStripComboBox)Button(name); }

        // calls a non-public member, e.g. a control's protected On* raiser
        public static object Call(object target, string method, params object[] args)
        {
            // The overload is chosen from the arguments' runtime types, so no argument may be
            // null. If the name or signature is not found, GetMethod returns null and Invoke
            // throws.
            return target.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance,
                                              null, System.Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        public void Dispose()
        {
            // Pending edits are dropped, not saved, so they do not carry into the next test. This
            // runs before the form is disposed.
            if (Workspace.IsBeingEdited())
                Workspace.StopEditing(false);
            Form.Dispose();
            Application.DoEvents();
        }
    }

    // Answers the modal windows (message boxes, dialogs) that an action opens, then returns their captions.
    internal static class Modal
    {
        public static List<string> Answer(Action action, Action<Form> answer)
        {
            List<string> seen = new List<string>();
            // Forms already open are never answered; only windows the action opens are.
            HashSet<Form> before = new HashSet<Form>();
            foreach (Form f in Application.OpenForms) before.Add(f);
            // A Windows Forms timer ticks on the UI thread, so it still fires while the action
            // waits in a modal dialog's message loop.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Takes a copy first, since answering closes forms and changes the open-forms
                // collection.
                foreach (Form f in new List<Form>(OpenForms()))
                {
                    if (before.Contains(f) || !f.Visible || !f.Modal)
                        continue;
                    // Marked at once, so a window still open on the next tick is not answered
                    // twice.
                    before.Add(f);
                    // Each entry is the caption, every control's text, and the message box text,
                    // joined by "|".
                    seen.Add(f.Text + "|" + AllText(f) + "|" + MessageText(f));
                    answer(f);
                }
            };
            timer.Start();
            // The timer is stopped even when the action throws.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        public static List<string> Close(Action action, DialogResult result = DialogResult.OK)
        {
            return Answer(action, f => { f.DialogResult = result; f.Close(); });
        }

        // answers Mono's open/save file dialog with the given path
        public static void ChooseFile(Form dialog, string path)
        {
            foreach (Control c in dialog.Controls)
            {
                ComboBox combo = c as ComboBox;
                // Every editable combo box except the DirComboBox gets the path. Only the dialog's
                // direct children are searched.
                if (combo != null && combo.DropDownStyle == ComboBoxStyle.DropDown && c.GetType().Name != "DirComboBox")
                    combo.Text = path;
            }
            foreach (Control c in dialog.Controls)
            {
                // Runs after the path is filled in, so the button acts on it.
                if (c is Button && (c.Text == "Open" || c.Text == "Save"))
                    ((Button)c).PerformClick();
            }
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        // Mono's message box paints its text; it keeps it in a private field
        private static string MessageText(Form f)
        {
            System.Reflection.FieldInfo fi = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Forms without the field give an empty string.
            return fi == null ? "" : fi.GetValue(f) as string;
        }

        private static string AllText(Control c)
        {
            string s = c.Text;
            foreach (Control child in c.Controls) s += "|" + AllText(child);
            return s;
        }
    }
}
