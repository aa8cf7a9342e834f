using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.FrameApplication;
using WinCCUA.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinCCUA.Tests
{
    /// <summary>
    /// Opens the editors of the sample project through the example's host and finds their controls.
    /// </summary>
    internal static class TestHelpers
    {
        /// <summary>A host on a new sample project.</summary>
        internal static Host NewHost()
        {
            return new Host(new SampleProject(true));
        }

        /// <summary>The open view of the given view starter type.</summary>
        internal static IViewStarter View<T>(Host host)
        {
            // Single throws when no view of this type is open, or when more than one is.
            return host.EditorFrameGroup.Views.Single(view => view is T);
        }

        /// <summary>Every control of type T under the root, in tree order.</summary>
        internal static List<T> Find<T>(Control root) where T : Control
        {
            List<T> found = new List<T>();
            foreach (Control child in root.Controls)
            {
                if (child is T)
                {
                    found.Add((T)child);
                }
                // The search goes into every child, matching ones included, so controls of type T
                // nested inside other controls of type T are also returned.
                found.AddRange(Find<T>(child));
            }
            return found;
        }

        /// <summary>The name of a core object.</summary>
        internal static string Name(Siemens.Automation.ObjectFrame.ICoreObject coreObject)
        {
            return SampleProject.Get<Siemens.Automation.ObjectFrame.ICoreAttributes>(coreObject).Name;
        }

        /// <summary>Types into a text box and leaves it, as a user does.</summary>
        internal static void Type(TextBox textBox, string text)
        {
            textBox.Text = text;
            // Setting Text alone does not raise Validated, so handlers that commit on leaving the
            // box would not run. Calling the protected OnValidated raises that event.
            typeof(Control).GetMethod("OnValidated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(textBox, new object[] { System.EventArgs.Empty });
        }
    }
}
