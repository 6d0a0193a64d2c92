/*
 * Helpers shared by the UI tests: they build and show FrmRepair over chosen WMI data and the
 * registry stub, and read the form's private fields by reflection. Test parallelism is off for the
 * assembly because these helpers, and FakeToolTests' PATH, change process-wide environment
 * variables.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GalneDor.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalneDor.Tests
{
    internal static class Ui
    {
        public static string Stub(string name)
        {
            // Resolves a data folder name against the folder the test binaries run from.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        /// <summary>Makes FrmRepair as Program does, over the WMI data in <paramref name="wmi"/>, and shows it.</summary>
        public static FrmRepair ShowRepair(string wmi)
        {
            // Both variables must be set before OSInfo is built, because its constructor reads WMI
            // and the registry.
            Environment.SetEnvironmentVariable("WMI_DATA", wmi);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Stub("registry"));
            var form = new FrmRepair(new OSInfo());
            form.Show();
            return form;
        }

        public static T Field<T>(object owner, string name)
        {
            // A field name that doesn't exist makes GetField return null, and GetValue then throws
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static string[] Timeline(FrmRepair form)
        {
            // The text of each timeline item, in display order.
            return Field<AntdUI.Timeline>(form, "timeline1").Items.Select(i => i.Text).ToArray();
        }
    }
}
