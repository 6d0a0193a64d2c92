using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GalneDor.Tests
{
    /// <summary>
    /// Answers the message boxes shown on this thread: its Windows Forms timer ticks inside a box's
    /// modal loop, notes the box's caption and closes it with the answer.
    /// </summary>
    internal sealed class BoxAnswerer : IDisposable
    {
        private readonly Timer m_timer = new Timer { Interval = 50 };

        public BoxAnswerer(DialogResult answer)
        {
            m_timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Captions.Add(box.Text);
                    box.DialogResult = answer;
                }
            };
            m_timer.Start();
        }

        public List<string> Captions { get; } = new List<string>();

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
