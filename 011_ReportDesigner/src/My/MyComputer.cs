namespace ReportDesigner.My
{
    /// <summary>My.Computer of the program: the machine's clock, file system, keyboard and more, as Visual Basic gives them.</summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyComputer : global::Microsoft.VisualBasic.Devices.Computer
    {
    }

    /// <summary>My.Settings of the program.</summary>
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    internal static class MySettingsProperty
    {
        internal static MySettings Settings => MySettings.Default;
    }
}
