/*
 * Event data for a pager's page change; it carries no values.
 */
using System;

namespace SpaceBuilder.Controls.Utils
{
    public delegate void PagerEventHandler(object sender, PagerEventArgs e);

    public class PagerEventArgs : EventArgs
    {
    }
}
