using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Genesis.SE5;

namespace Genesis.Tests
{
    /// <summary>
    /// The stand-in game that stubs/install.sh installs and registers, loaded once for each mod.
    /// </summary>
    static class Game
    {
        public static readonly SE5Resources Resources = new SE5Resources();
        static readonly Dictionary<string, GameData> Loaded = new Dictionary<string, GameData>();

        public static GameData Load(string mod = "Standard")
        {
            GameData data;
            if (!Loaded.TryGetValue(mod, out data))
            {
                data = Loaded[mod] = new GameData(Resources, "GameTypes\\" + mod);
            }
            return data;
        }

        /// <summary>
        /// A private or protected member of a form or control, as the program's own events reach it.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        public static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Shows the control in a form, so its handle, Load event and worker-thread callbacks run.
        /// </summary>
        public static Form Show(Control control)
        {
            Form form = new Form();
            form.ClientSize = new System.Drawing.Size(1000, 600);
            // Off the screen, away from the pointer, whose moves the test makes itself.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new System.Drawing.Point(3000, 3000);
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            CreateHandles(form);
            Application.DoEvents();
            return form;
        }

        static void CreateHandles(Control control)
        {
            control.Handle.ToString();
            foreach (Control child in control.Controls)
            {
                CreateHandles(child);
            }
        }

        public static MouseEventArgs Mouse(MouseButtons button, int x, int y)
        {
            return new MouseEventArgs(button, 1, x, y, 0);
        }
    }
}
