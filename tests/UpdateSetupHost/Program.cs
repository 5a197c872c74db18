// Test helper, run beside UpdateSetup.exe: writes the uninstall entries given as arguments into HKLM (Mono's registry,
// kept where MONO_REGISTRY_PATH says), then runs UpdateSetup (its Program.Main, "Admin") and clicks through it as a
// user does: it prints the product selected as the list opens and the products listed, updates it, and closes the update window once done.
//   UpdateSetupHost.exe <installLocation> <key>=<major>.<minor> [<key>=<major>.<minor> ...]
// A key written "Wow6432Node/<key>" goes under SOFTWARE\Wow6432Node, where 64-bit Windows keeps the 32-bit products.
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace UpdateSetupHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            for (int i = 1; i < args.Length; i++)
            {
                string[] entry = args[i].Split('=', '.');
                string name = entry[0].Substring(entry[0].IndexOf('/') + 1);
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\" + entry[0].Substring(0, entry[0].Length - name.Length).Replace('/', '\\') + @"Microsoft\Windows\CurrentVersion\Uninstall\" + name))
                {
                    key.SetValue("UninstallString", "\"" + args[0] + "Uninstall.exe\"");
                    key.SetValue("Publisher", "Selvivik");
                    key.SetValue("Type", "1");
                    key.SetValue("MajorVersion", entry[1]);
                    key.SetValue("MinorVersion", entry[2]);
                    key.SetValue("InstallLocation", args[0]);
                    key.SetValue("DisplayName", name);
                }
            }

            bool updating = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    Button button = (Button)form.Controls["button1"];
                    if (form.GetType().Name == "Form1" && !updating && button.Enabled)
                    {
                        updating = true;
                        Console.WriteLine(((ListBox)form.Controls["listBox1"]).SelectedItem);
                        Console.WriteLine(string.Join(" | ", ((ListBox)form.Controls["listBox1"]).Items.Cast<object>()));
                        form.BeginInvoke((MethodInvoker)button.PerformClick);
                        return;
                    }
                    if (form.GetType().Name == "Form2" && button.Enabled)
                    {
                        form.BeginInvoke((MethodInvoker)button.PerformClick);
                        return;
                    }
                }
            };
            timer.Start();
            AppDomain.CurrentDomain.ExecuteAssembly("UpdateSetup.exe", new[] { "Admin" });
        }
    }
}
