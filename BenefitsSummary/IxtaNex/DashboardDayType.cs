namespace BenefitsSummary.IxtaNex
{
    /// <summary>
    /// The day range sent to NetworkScanner.DaySelection; the numbers agree with
    /// Zalvodor.ViewModels.DaySelection.
    /// </summary>
    public enum DashboardDayType
    {
        All = 0,
        CurDay = 1,
        Days7 = 2,
        Days30 = 3,
        Days60 = 4,
        Days90 = 5,
        Days180 = 6
    }
}
