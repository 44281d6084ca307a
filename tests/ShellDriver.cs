using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Security;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// Drives the shell as ShellApplication.Main builds it: steps that a timer runs inside its
    /// message loops, answering its dialogs and clicking its menus.
    /// </summary>
    internal static class ShellDriver
    {
        internal static readonly Assembly Shell = Assembly.Load("Obveza.VisualEnergy4.UI.Shell");
        internal const string Support = "OBVEZA Support";
        internal const string SupportPassword = "<DEFAULT_USER_PASSWORD>";

        /// <summary>The default users and roles, as Extras > SQL-Dienste > Standardbenutzer anlegen makes them.</summary>
        internal static void EnsureDefaultUsers()
        {
            if (SecurityManager.IsUserSysAdmin(Support))
                return;
            SecurityManager.CreateDefaultUsers();
            SecurityManager.CreateDefaultRoles();
            SecurityManager.CreateDefaultRoleMembership();
        }

        /// <summary>
        /// Runs Main; each step is tried on every tick until it says it is done. A step that
        /// throws ends the run and fails the test.
        /// </summary>
        internal static void RunShell(params Func<bool>[] steps)
        {
            var queue = new Queue<Func<bool>>(steps);
            Exception failure = null;
            Form closing = null;
            var timer = new Timer { Interval = 100 };
            DateTime progress = DateTime.Now;
            timer.Tick += (sender, e) =>
            {
                if (failure != null)
                {
                    // The clean-up closes the forms from the top, answering No to what the shell
                    // asks meanwhile (an editor with changes asks on each close).
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                    if (top != null && top.GetType().Name == "MessageBoxForm")
                        top.DialogResult = DialogResult.No;
                    else if (top != null && top != closing)
                    {
                        closing = top;
                        top.BeginInvoke((Action)top.Close);
                    }
                    return;
                }
                try
                {
                    if (queue.Count > 0 && queue.Peek()())
                    {
                        queue.Dequeue();
                        progress = DateTime.Now;
                    }
                    else if (DateTime.Now - progress > TimeSpan.FromSeconds(30))
                        throw new TimeoutException(steps.Length - queue.Count + ". step not done; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text)));
                }
                catch (Exception ex)
                {
                    failure = ex;
                    queue.Clear();
                }
            };
            timer.Start();
            Shell.EntryPoint.Invoke(null, null);
            timer.Dispose();
            if (failure != null)
                throw new Exception("Shell step failed", failure);
            Assert.Empty(queue);
        }

        internal static Form Open(string typeName)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == typeName && f.Visible);
        }

        /// <summary>Runs the action on the visible control of that type inside the main window, once there is one.</summary>
        internal static Func<bool> OnView(string typeName, Action<Control> action)
        {
            return () =>
            {
                Form main = Open("MainForm");
                Control view = main == null ? null : Descendants(main).FirstOrDefault(c => c.GetType().Name == typeName && c.Visible);
                if (view == null)
                    return false;
                action(view);
                return true;
            };
        }

        internal static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        internal static T Find<T>(Control owner, string name) where T : Control
        {
            return (T)owner.Controls.Find(name, true).Single();
        }

        /// <summary>The title of the tab that shows the view.</summary>
        internal static string TabTitle(Control view)
        {
            return view.Parent.Text;
        }

        internal static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        internal static Func<bool> LogIn(string user = Support, string password = SupportPassword)
        {
            return Answer("LoginForm", DialogResult.OK, "userNameTextBox", user, "passwordTextBox", password);
        }

        #region the master-data panel (013)

        internal static Func<bool> OnPanel(Action<Control> action)
        {
            return OnView("MainView", action);
        }

        internal static Action<Control> ClickPanel(string menuItem)
        {
            return view => view.BeginInvoke((Action)(() => Field<ToolStripMenuItem>(view, menuItem).PerformClick()));
        }

        internal static TreeNode Node(Control panel, string text)
        {
            return All(Field<TreeView>(panel, "treeView").Nodes).FirstOrDefault(n => n.Text == text);
        }

        internal static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        /// <summary>Gives the tree the focus, as a click into it does, and selects the node.</summary>
        internal static Func<bool> Select(string text)
        {
            return OnPanel(view =>
            {
                var tree = Field<TreeView>(view, "treeView");
                tree.Focus();
                tree.SelectedNode = Node(view, text) ?? throw new InvalidOperationException(text + " not in the tree");
            });
        }

        /// <summary>Selects the node with that text, opens the tree's menu and clicks the item.</summary>
        internal static Func<bool> OnNode(string text, string menuItem)
        {
            return OnPanel(view =>
            {
                Select(text)();
                var tree = Field<TreeView>(view, "treeView");
                tree.ContextMenuStrip.Show(tree, System.Drawing.Point.Empty);
                ClickPanel(menuItem)(view);
            });
        }

        #endregion

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Answers the open dialog of that type, after filling its text boxes by name.</summary>
        internal static Func<bool> Answer(string typeName, DialogResult result, params string[] nameValues)
        {
            return () =>
            {
                Form form = Open(typeName);
                if (form == null)
                    return false;
                for (int i = 0; i < nameValues.Length; i += 2)
                    form.Controls.Find(nameValues[i], true).Single().Text = nameValues[i + 1];
                form.DialogResult = result;
                return true;
            };
        }

        internal static Func<bool> MessageBoxAnswered(DialogResult result, Action<string> text = null)
        {
            return () =>
            {
                Form box = Open("MessageBoxForm");
                if (box == null)
                    return false;
                text?.Invoke(Field<string>(box, "msgbox_text"));
                box.DialogResult = result;
                return true;
            };
        }

        /// <summary>Closes the shown window that matches, once it is there.</summary>
        internal static Func<bool> ClosedWindow(Func<Form, bool> which)
        {
            return () =>
            {
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
                window?.Close();
                return window != null;
            };
        }

        internal static Func<bool> OnMainForm(Action<Form> action)
        {
            return () =>
            {
                Form main = Open("MainForm");
                if (main == null)
                    return false;
                action(main);
                return true;
            };
        }

        internal static Action<Form> Click(string menuItem)
        {
            return main => main.BeginInvoke((Action)(() => Field<ToolStripItem>(main, menuItem).PerformClick()));
        }

        internal static string UserStatus(Form main)
        {
            return Field<ToolStripStatusLabel>(main, "userStatusLabel").Text;
        }
    }
}
