/*
 * Event arguments that carry only a message text for a denied job.
 */
using System;

namespace GalneDor.Models
{
    public class JobDenyEventArgs: EventArgs
    {
        public string Message { get; set; }
    }
}
