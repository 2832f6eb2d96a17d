/*
 * Event data made of four flags, each false unless set, describing how a project came to be
 * loaded.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    public class ProjectLoadedEventArgs : EventArgs
    {
        public bool FromUpload { get; set; }
        public bool FromReadImage { get; set; }
        public bool GoCpuView { get; set; }
        public bool FromTwidoFile { get; set; }
    }
}
