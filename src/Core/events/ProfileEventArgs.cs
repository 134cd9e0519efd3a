/*
 * Event data holding one IProfile, set by the constructor and replaceable later through Profile.
 */
using System;
using RalriLio.Office.WordAddin.PDF;

namespace RalriLio.Office.WordAddin.Core.events
{
    public class ProfileEventArgs : EventArgs
    {
        public IProfile Profile { get; set; }

        public ProfileEventArgs(IProfile profile)
        {
            Profile = profile;
        }
    }
}
