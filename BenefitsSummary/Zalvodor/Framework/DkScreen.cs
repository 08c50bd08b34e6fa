using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Benefits.Core;
using Microsoft.Reporting.WinForms;
using Zalvodor.Contracts;
using Zalvodor.Framework;
using System;

namespace Zalvodor.Framework
{
    /// <summary>
    /// A base screen class. It inherits ViewModelBase, which contains
    /// an implementation of INotifyPropertyChanged. 
    /// </summary>
    public abstract class DkScreen : ViewModelBase, IScreen, IPrintInfo
    {
        /// <summary>
        /// The event that fires when the screen has activated
        /// </summary>
        public event System.Action Activated;

        //The following properties must be present to implement the IScreen interface

        /// <summary>
        /// This property determines whether a screen is currently active
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// This property determines whether the view model has been loaded into a view
        /// </summary>
        public bool IsViewLoaded { get; set; }

        /// <summary>
        /// A function that fires when the screen is reactivated (example: From a child screen back to a parent window)
        /// </summary>
        public virtual void OnReactivation() { }

        /// <summary>
        /// As each screen may contain one child window, this is where it gets stored if it exists
        /// </summary>
        public virtual IChildScreen ChildScreen { get; protected set; }

        /// <summary>
        /// Refreshes the screen and raises the Activated event on the UI thread
        /// </summary>
        public virtual void Activate()
        {
            // Refresh is called virtually before Activated is raised, so an override such as
            // ScanStatusViewModel's, which also raises Updated, runs first, and Activated handlers
            // see values already re-notified.
            Refresh();
            // Activated is passed through the UI-thread helper so subscribers may touch bound
            // controls; with no subscribers the delegate passed is null.
            Execute.OnUIThread(Activated);
        }

        /// <summary>
        /// A function that performs anything needed immediately after the screen 
        /// is shown.
        /// </summary>
        public virtual void AfterActivate() { }

        /// <summary>
        /// Refresh this screen
        /// </summary>
        public virtual void AutoRefresh()
        {
            // This adds no logic of its own, so overriding Refresh changes both this path and
            // Activate, while overriding this changes only calls to AutoRefresh.
            Refresh();
        }

        /// <summary>
        /// This will call the NotifyAllPropertiesChanged, which refreshes everything found throughout the screen.
        /// </summary>
        public virtual void Refresh()
        {
            // Every property is re-notified at once, so each binding re-reads its getter,
            // including computed read-only ones whose source may have changed.
            NotifyAllPropertiesChange();
        }

        /// <summary>
        /// A function that determines the Help Topic associated with this screen.
        /// </summary>
        public virtual string HelpTopic { get { return "Welcome.htm"; } }

        /// <summary>
        /// Can this screen close yet? We always return true
        /// </summary>
        public virtual bool CanClose() { return true; } // Always let it close

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void TryClose() 
        { 
        }

        /// <summary>
        /// This is the report name which will appear in the table, graphs or charts.
        /// </summary>
        public virtual string ReportName { get { return this.GetType().Name; } }

        /// <summary>
        /// This report name is the name given to the autosaved image/pdf.
        /// </summary>
        public virtual string ReportSaveName { get { return this.GetType().Name; } }

        /// <summary>
        /// View Model must supply datasource for the report
        /// </summary>
        public virtual List<ReportDataSource> ReportDataSources { get { return null; } }

        /// <summary>
        /// The report parameters are used to override default report filters.
        /// </summary>
        public virtual List<ReportParameter> ReportParameters { get { return null; } }
    }
}
