/*
 * Holds one violation with a display description. The stored text is kept as given; reading it
 * turns null into an empty string and each Environment.NewLine into a space, e.g. "Gap\r\nToo
 * small" on Windows reads as "Gap Too small".
 */
using RT_PCB;
using System;

namespace Melnotro.PCB.DocumentViews.Models
{
    public class Violation
    {
        private string description;

        public string Description
        {
            get
            {
                return (description ?? String.Empty).Replace(Environment.NewLine, " ");
            }
            set
            {
                description = value;
            }
        }

        public IPCB_Violation Data { get; set; }
    }
}
