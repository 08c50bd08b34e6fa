namespace Zalvodor.Framework
{
    /// <summary>
    /// A screen that can be activated, refreshed and closed.
    /// </summary>
    public interface IScreen
    {
        event System.Action Activated;
        bool IsActive { get; set; }
        bool IsViewLoaded { get; set; }
        IChildScreen ChildScreen { get; }
        string HelpTopic { get; }
        void OnReactivation();
        void Activate();
        void AfterActivate();
        void AutoRefresh();
        void Refresh();
        bool CanClose();
        void TryClose();
    }

    /// <summary>
    /// A screen that works along a parent screen.
    /// </summary>
    public interface IChildScreen
    {
        IScreen ParentScreen { get; set; }
    }
}
