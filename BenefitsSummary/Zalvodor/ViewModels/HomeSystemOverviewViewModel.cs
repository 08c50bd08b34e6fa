/*
 * Backs the home dashboard screen by turning figures held by the DashboardDataMgr singleton into
 * display strings, per-hour chart series and report parameters. Scan results arrive through
 * NWScanner_ScanDataObtained and are passed on to the manager. When the manager raises its static
 * update event, the handler runs on the UI thread: it rebuilds the fifteen hourly series, raises
 * HourlyDataUpdate and asks the view to re-read every bound property. Until that first update most
 * getters return the not-available text. Day-range choices from the view go to
 * DayHourSelectionChanged, which records the choice, hands it to NetworkScanner and triggers the
 * main window's refresh. Printing reads the same getters and series through the report overrides
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Benefits.Core;
using Benefits.Core.RemoteScanner;
using BenefitsSummary.Utils;
using Zalvodor.Charts;
using Zalvodor.Contracts;
using Zalvodor.Framework;
using Zalvodor.Reports;
using Zalvodor.UserControls;
using Zalvodor.Utils;
using IxtaNex;
using Microsoft.Reporting.WinForms;

namespace Zalvodor.ViewModels
{
    /// <summary>
    /// MEF hands out a single shared instance for IZalvodorHome, so the constructor, and the
    /// subscription in it, run once per container.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
	[Export(typeof(IZalvodorHome))]
	public class HomeSystemOverviewViewModel : DkScreen, IZalvodorHome
	{
		#region EventHandlers

		/// <summary>
		/// Raised on the UI thread by Refresh, after the base refresh has run.
		/// </summary>
		public event System.Action Updated;
		/// <summary>
		/// Raised on the UI thread only after the hourly series have been rebuilt, so handlers that
		/// call GetDataSeries from it get the new points.
		/// </summary>
		public event System.Action HourlyDataUpdate;

		#endregion EventHandlers

		public override string ReportName
		{
			get
			{
				return "DashboardReport";
			}
		}

		public override string ReportSaveName
		{
            get { return BenefitsSummary.Properties.Resources.Reports_DshBrd_Summary_FileName; }
		}

		/// <summary>
		/// Configured and started only by StartTimer, and only past its check for a zero interval.
		/// </summary>
		private readonly System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer();
		
		DashboardDataMgr _dashboardManager;
		/// <summary>
		/// Static, so every instance shares it. It starts true, is cleared by the first dashboard
		/// update and is never set back to true anywhere in this class. While it is true, most
		/// display getters return the not-available text instead of reading the manager.
		/// </summary>
		private static bool _firstTime = true;
		/// <summary>
		/// Both limits are compared with the manager's average available memory in GetMemoryStatus.
		/// The warning limit is the higher one, so a value below 2048 passes both tests and ends as
		/// Error.
		/// </summary>
		private const double MEM_WARNING_THRESHOLD = 3072;
		private const double MEM_ERROR_THRESHOLD = 2048;
		/// <summary>
		/// Labels for the day filter, in selector order. PrintableDateSelection indexes this list
		/// with _daySelectionIndex, so the order here has to line up with the DaySelection values
		/// stored in that field.
		/// </summary>
		private static readonly List<String> _dayFilterValues = new List<string>() {BenefitsSummary.Properties.Resources.SystemOverviewView_Since_Installation,
                                                                                    BenefitsSummary.Properties.Resources.SystemOverviewView_Last_24_Hours, 
                                                                                    BenefitsSummary.Properties.Resources.SystemOverviewView_Last_7_Days, 
                                                                                    BenefitsSummary.Properties.Resources.SystemOverviewView_Last_30_Days,
                                                                                    BenefitsSummary.Properties.Resources.SystemOverviewView_Last_60_Days,
                                                                                    BenefitsSummary.Properties.Resources.SystemOverviewView_Last_3_Months,
                                                                                    BenefitsSummary.Properties.Resources.SystemOverviewView_Last_6_Months};
	    /// <summary>
	    /// Holds the DaySelection value, cast to int, that DayHourSelectionChanged picked, not the
	    /// raw selector position. AutoRefresh skips refreshing while it equals Custom.
	    /// </summary>
	    private int _daySelectionIndex = 0;

        /// <summary>
        /// Labels for the hour filter, handed to the view unchanged through HourFilterValues.
        /// </summary>
        private static readonly List<String> _hourFilterValues = new List<string>() { BenefitsSummary.Properties.Resources.SystemOverviewView_Full_Day,
                                                                                      BenefitsSummary.Properties.Resources.SystemOverviewView_Peak_1Hour,
                                                                                      BenefitsSummary.Properties.Resources.SystemOverviewView_Peak_2Hour,
                                                                                      BenefitsSummary.Properties.Resources.SystemOverviewView_Peak_4Hour,
                                                                                      BenefitsSummary.Properties.Resources.SystemOverviewView_Peak_8Hour};
                                                                    

        /// <summary>
        /// One series per chart type, keyed 1 to 15. It stays empty until the first dashboard
        /// update, and PopulateSummaryDataSeries rebuilds it in full on every later update.
        /// </summary>
        private Dictionary<Dashboard24HrDataType, DataSeries> _HourDataDictionary = new Dictionary<Dashboard24HrDataType, DataSeries>();

        #region DataMembers - Chart Data Series Expanded

        /// <summary>
        /// Expansion state of each chart panel. The property setters further down raise no change
        /// notification, which is why CollapseAll and ExpandAll call Refresh after changing these
        /// flags.
        /// </summary>
        private bool _TotIOElimCountExpanded = false;
        private bool _ReadIOElimPctExpanded = false;
        private bool _ReadIOElimCountExpanded = false;
        private bool _WriteIOElimPctExpanded = false;
        private bool _WriteIOElimCountExpanded = false;
        private bool _AvgAvailMemExpanded = false;
        private bool _AvgMemUsedByIMExpanded = false;
        private bool _CacheHitIOSizeGBExpanded = false;
        private bool _ReadWritePctExpanded = false;
        private bool _IOResponseTimeExpanded = false;
        private bool _ThroughputExpanded = false;
        private bool _ThroughputMBpsExpanded = false;
        private bool _FragsPreventedByIWExpanded = false;
        private bool _IOPSExpanded = false;
        private bool _IOTimeSavedExpanded = false;
        #endregion

        #region Methods

        /// <summary>
        /// Takes the manager singleton once, and every getter reads from that one reference. The
        /// lambda subscribes to a static event and captures this instance, so the manager's event
        /// keeps the instance reachable. The handler posts the update to the UI thread because the
        /// update rebuilds bound data and raises view events.
        /// </summary>
        public HomeSystemOverviewViewModel()
		{
			_dashboardManager = DashboardDataMgr.GetInstance();
			DashboardDataMgr.OnUpdatedDashboardData += ((sender, args) =>
			{
				// Update the UI on Dashboard update Event
				Execute.OnUIThread(DashboardMgrOnUpdatedDashboardData);
			});
		}

        /// <summary>
        /// Handler for a scanner's ScanDataObtained event. It passes the result XML and then the
        /// status XML to the manager and changes no field of this view model itself.
        /// </summary>
        public void NWScanner_ScanDataObtained(object source, ScanDataEventArgs args)
        {
            // Load the latest scan data 
            _dashboardManager.LoadReportData(args.xmlResult);

            // Get Dashboard status from manager
            _dashboardManager.UpdateScanStatus(args.xmlStatus);
        }

		/// <summary>
		/// Rebuilds every hourly series from the manager's HourlyDataList. Clearing first and then
		/// recreating keys 1 to 15 keeps old points from mixing with new ones, and makes every key
		/// exist even when the list is empty. Each list item adds one point to each of the fifteen
		/// series, labelled with its position: the third item becomes point "2" in all of them.
		/// </summary>
		private void PopulateSummaryDataSeries()
		{
            _HourDataDictionary.Clear();

            // The named Dashboard24HrDataType members used in the loop below must fall within 1 to
            // 15, because reading a missing key through the indexer throws KeyNotFoundException.
            for (int v = 1; v < 16; v++)
            {
                _HourDataDictionary[(Dashboard24HrDataType)v] = new DataSeries();
            }


            // Position of the current item in HourlyDataList; its text is the x label that all
            // fifteen series share for that item.
            int HourCounter = 0;

            foreach (var item in _dashboardManager.HourlyDataList)
            {
                _HourDataDictionary[Dashboard24HrDataType.TotIOElimCount].Add(new DataPoint(HourCounter.ToString(), item.IOEliminatedTotal));
                _HourDataDictionary[Dashboard24HrDataType.ReadIOElimPct].Add(new DataPoint(HourCounter.ToString(), item.readIOEliminatedPercent));
                _HourDataDictionary[Dashboard24HrDataType.ReadIOElimCount].Add(new DataPoint(HourCounter.ToString(), item.ioEliminatedRead));
                _HourDataDictionary[Dashboard24HrDataType.WriteIOElimPct].Add(new DataPoint(HourCounter.ToString(), item.writeIOEliminatedPercent));
                _HourDataDictionary[Dashboard24HrDataType.WriteIOElimCount].Add(new DataPoint(HourCounter.ToString(), item.ioEliminatedWrite));

                _HourDataDictionary[Dashboard24HrDataType.AvgAvailMem].Add(new DataPoint(HourCounter.ToString(), item.AvailMemGB));
                _HourDataDictionary[Dashboard24HrDataType.AvgMemUsedByIM].Add(new DataPoint(HourCounter.ToString(), item.UsedMemGB));
                _HourDataDictionary[Dashboard24HrDataType.FragsPreventedByIW].Add(new DataPoint(HourCounter.ToString(), item.fragPreventedbyIntelliWrite));
                _HourDataDictionary[Dashboard24HrDataType.ReadWritePct].Add(new DataPoint(HourCounter.ToString(), item.percentIOReads));
                _HourDataDictionary[Dashboard24HrDataType.IOResponseTime].Add(new DataPoint(HourCounter.ToString(), item.ioResponseTime));
                _HourDataDictionary[Dashboard24HrDataType.Throughput].Add(new DataPoint(HourCounter.ToString(), item.ThroughputTotalGB));
                _HourDataDictionary[Dashboard24HrDataType.ThroughputMBps].Add(new DataPoint(HourCounter.ToString(), item.ThroughputMBPerSec));
                _HourDataDictionary[Dashboard24HrDataType.CacheHitIOSizeGB].Add(new DataPoint(HourCounter.ToString(), item.CacheHitIOSizeGB));
                _HourDataDictionary[Dashboard24HrDataType.IOPS].Add(new DataPoint(HourCounter.ToString(), item.iops));
                _HourDataDictionary[Dashboard24HrDataType.IOTimeSaved].Add(new DataPoint(HourCounter.ToString(), item.IOSavedSec));
                HourCounter++;
            }

		}

		public override void Activate()
		{
			base.Activate();
		}

		private void StartTimer()
		{
            const Double autoRefreshSeconds = 0; 
			// don't do anything if the refresh time is O
			if (0 == autoRefreshSeconds)
			{
				return;
			}

			// The Tick handler calls AutoRefresh, which makes its own checks on IsActive and on
			// the Custom day choice before refreshing anything.
			_timer.Interval = TimeSpan.FromSeconds(autoRefreshSeconds);
			_timer.Tick += ((sender, args) =>
			{
				AutoRefresh();
			});
			_timer.Start();
		}

		/// <summary>
		/// Refreshes only while the screen is active and the day choice is not Custom, so a custom
		/// range is left as it is shown.
		/// </summary>
		public override void AutoRefresh()
		{
			if (IsActive)
			{
				if (this._daySelectionIndex == (int)DaySelection.Custom)
				{
					return;
				}

				this.Refresh();
			}
		}

		/// <summary>
		/// Runs on the UI thread through the constructor's handler, and the order of its steps
		/// matters. _firstTime is cleared before the property notification, so the re-read getters
		/// return real values rather than the not-available text. The series are rebuilt before
		/// HourlyDataUpdate, so its handlers read fresh data.
		/// </summary>
		private void DashboardMgrOnUpdatedDashboardData()
		{
			_firstTime = false;
			PopulateSummaryDataSeries();

			// The event's delegate is read at this point, so only the handlers attached at that
			// moment are invoked.
			Execute.OnUIThread(HourlyDataUpdate);
			// Notify the view that there is update in data members
			NotifyAllPropertiesChange();
		}

		/// <summary>
		/// Called by AutoRefresh, CollapseAll and ExpandAll. The base refresh finishes before
		/// Updated is posted, so Updated always follows the base work.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();

			Execute.OnUIThread(Updated);
		}

		#endregion Methods

		#region DataMembers

		// binding members

		public string TotalIOEliminatedPercent
		{
			// Like most getters below, returns the not-available text until the first dashboard
			// update. After that it appends the localized percent resource to the manager's
			// number, so 42 becomes "42" followed by that sign.
			get 
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (_dashboardManager.totalIOEliminatedPercent.ToString()+BenefitsSummary.Properties.Resources.Common_Percent);	
			}
		}

		public string NumofTotalIOEliminated
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				// The manager's count is cast to ulong before format3DigitsNumber turns it into
				// display text; the same pattern serves the read and write counts.
				return (FormatNumbers.format3DigitsNumber((ulong)_dashboardManager.ioEliminatedTotal));
			}
		}


		public string ReadIOEliminatedPercent
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (_dashboardManager.readIOEliminatedPercent.ToString()+BenefitsSummary.Properties.Resources.Common_Percent);		
			}
		}

		public string NumofReadIOEliminated
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}

				return (FormatNumbers.format3DigitsNumber((ulong)_dashboardManager.ioEliminatedRead));
			}
		}
		public string WriteIOEliminatedPercent
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (_dashboardManager.writeIOEliminatedPercent.ToString()+BenefitsSummary.Properties.Resources.Common_Percent);		
			}
		}

		public string NumofWriteIOEliminated
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return (FormatNumbers.format3DigitsNumber((ulong)_dashboardManager.ioEliminatedWrite));
			}
		}

		// Mem usege

		public string TotalRam
		{
			get
			{
				// Reads and casts the total memory size before the _firstTime check. The second
				// argument, 2, is passed through to format3DigitsBytes in the same way as for the
				// other memory figures.
				ulong ram = (ulong)_dashboardManager.totalMemorySize;
				if (_dashboardManager.totalMemorySize > 0)
				{
					ram = (ulong)_dashboardManager.totalMemorySize;
				}
				
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return FormatNumbers.format3DigitsBytes(ram, 2);
			}
		}

		public string AvaiMemAvg
		{
			get
			{
				// The available-memory figures have no _firstTime check, so before the first
				// update they show whatever the manager holds at start. Their text is wrapped in
				// square brackets, unlike the used-memory figures.
				string avgAvaiMem = FormatNumbers.format3DigitsBytes((ulong)_dashboardManager.avaiMemAvg, 2);
				return ("[" + avgAvaiMem + "]");				
			}
		}

		public string AvaiMemMin
		{
			get
			{
				string AvaiMemMin = FormatNumbers.format3DigitsBytes((ulong)_dashboardManager.avaiMemMin, 2);
				return ("[" + AvaiMemMin + "]");
			}
		}

		public string AvaiMemMax
		{
			get
			{
				string AvaiMemMax = FormatNumbers.format3DigitsBytes((ulong)_dashboardManager.avaiMemMax, 2);
				return ("[" + AvaiMemMax + "]");
			}
		}

		public string UsedMemAvg
		{
			get
			{
				// Used-memory figures are formatted like available memory, but without brackets
				// and likewise without the _firstTime check.
				return (FormatNumbers.format3DigitsBytes((ulong)_dashboardManager.usedMemAvg, 2));
			}
		}

		public string UsedMemMin
		{
			get
			{
				return (FormatNumbers.format3DigitsBytes((ulong)_dashboardManager.usedMemMin, 2));
			}
		}

		public string UsedMemMax
		{
			get
			{
				return (FormatNumbers.format3DigitsBytes((ulong)_dashboardManager.usedMemMax, 2));
			}
		}

		// Read-Wrt Percent

		public string PercentIOReads
		{
			get
			{
				// Builds "reads/writes" with no percent sign. Writes are derived as 100 minus the
				// read percentage only when reads are above zero: 70 percent reads gives "70/30",
				// while 0 gives "0/0", not "0/100".
				int tempPercentIOWrites = 0;
				
				if (_dashboardManager.percentIOReads > 0)
				{
					tempPercentIOWrites = (100 - _dashboardManager.percentIOReads);
				}



				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return _dashboardManager.percentIOReads.ToString()+"/"+tempPercentIOWrites.ToString();
			}
		}

		public string IOResponseTime
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				// Formatted through getDecimalNum, so 1.5 gives "1.500" and an exact zero gives
				// "0"; the minimum, maximum and IOPS getters follow the same rule.
				return getDecimalNum(_dashboardManager.ioResponseTime);
			}
		}

		public string IOResponseTimeMin
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return getDecimalNum(_dashboardManager.ioResponseTimeMin);

			}
		}

		public string IOResponseTimeMax
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return getDecimalNum(_dashboardManager.ioResponseTimeMax);
			}
		}

		// Workloads

		public string ThroughputTotal
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				// Unlike the memory figures, this call passes no second argument to
				// format3DigitsBytes; the cache-size getter below does the same.
				return FormatNumbers.format3DigitsBytes((ulong)_dashboardManager.throughputTotal);
			}
		}

		public string DataFromCacheInGB
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return FormatNumbers.format3DigitsBytes((ulong)_dashboardManager.cacheHitIOSize);
			}
		}

		public string CacheHitPercent
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (_dashboardManager.cacheHitPercent.ToString()+BenefitsSummary.Properties.Resources.Common_Percent);			
			}
		}

		public string ThroughputPerSec
		{
			get
			{
				// The format is chosen from the raw value. Zero prints "0"; anything else is
				// divided by 1,048,576 and printed with three decimals, so 3,145,728 gives "3.000"
				// and 524,288 gives "0.500". The division runs even while _firstTime is set, but
				// its result is then not used.
				string format = "0.000";
				if (_dashboardManager.throughputPerSec == 0)
				{
					format = "0";
				}
				double tp = (double)(_dashboardManager.throughputPerSec) / (1024 * 1024);
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return tp.ToString(format);
			}
		} 

		public string ThroughputPerSecMin
		{
			get
			{
				// Same rule as ThroughputPerSec, applied to the manager's minimum; the maximum
				// below works the same way.
				string format = "0.000";
				if (_dashboardManager.throughputPerSecMin == 0)
				{
					format = "0";
				}
				double tp = (double)(_dashboardManager.throughputPerSecMin) / (1024 * 1024);
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return tp.ToString(format);
			}
		}

		public string ThroughputPerSecMax
		{
			get
			{
				string format = "0.000";
				if (_dashboardManager.throughputPerSecMax == 0)
				{
					format = "0";
				}
				double  tp = (double)(_dashboardManager.throughputPerSecMax) / (1024 * 1024);
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return tp.ToString(format);
			}
		}

		public string IOPS
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return getDecimalNum(_dashboardManager.Iops);
			}
		}

		public string IOPSMin
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return getDecimalNum(_dashboardManager.IopsMin);
			}
		}

		public string IOPSMax
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				return getDecimalNum(_dashboardManager.IopsMax);
			}
		}

		public string FragmentsPreventedAndElim
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
				// Adds fragments prevented and critical fragments eliminated before the ulong
				// cast, so 1,000 and 250 report 1,250.
				return (FormatNumbers.format3DigitsNumber((ulong)(_dashboardManager.fragPreventedbyIntelliWrite + _dashboardManager.criticalFragEliminated)));
			}
		}

		public string FragmentsEliminated
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (FormatNumbers.format3DigitsNumber((ulong)(_dashboardManager.criticalFragEliminated)));
            }
		}

		public string FreeSpaceConsolidated
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (FormatNumbers.format3DigitsNumber((ulong)(_dashboardManager.freeSpaceConsolidated)));
            }
		}

		public string IOSAVE_Count
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (FormatNumbers.format3DigitsNumber((ulong)_dashboardManager.IOSavedCount));
            }
		}
		
		public string IOSAVE_Percent
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (_dashboardManager.IOSavedPct.ToString()+BenefitsSummary.Properties.Resources.Common_Percent);			
			}
		}

		public string IOSAVE_Time_Percent
		{
			get
			{
				if (_firstTime)
				{
                    return BenefitsSummary.Properties.Resources.Common_NA;
				}
                return (_dashboardManager.IOSavedTimePct.ToString()+BenefitsSummary.Properties.Resources.Common_Percent);			
			}
		}

		public string IOSAVE_Time_DDHHMMSS
		{
			get
			{
				// Before the first update this returns "00:00:00", which has no day field, while
				// real values carry one.
				string ioSavedTimeString = "00:00:00";
				if (!_firstTime)
				{
					// The manager's value is divided by 1000 before being treated as milliseconds,
					// and integer division drops any remainder. For example, 90,061,000,000
					// becomes 90,061,000 ms, which formats as "001 01:01:01": three-digit days,
					// then hours, minutes and seconds.
					long ioTimeMillisec = _dashboardManager.IOSavedTimeUSec / 1000;
                    ioSavedTimeString = TimeSpan.FromMilliseconds(ioTimeMillisec).ToString(@"ddd\ hh\:mm\:ss");
				}
				return ioSavedTimeString;
			}
		}
		public DateTime DBInitTime
		{
			get
			{
                // Keeps only the date part, so the time of day is dropped before DBInitTimeText,
                // EarliestDBInitTimeText and PrintableDateSelection use it.
                return _dashboardManager.DBInitTimeLocal.Date;
			}
		}

		public bool ShouldShowTrialwareBannerOnStart
		{
			get
			{
				// True only for a trial with at least one day left; IsExpired covers the zero-day
				// case.
				return ProductInfoHelper.IsTrial && TrialDaysLeft > 0;
			}
		}

        public bool BuyNowVisible
        {
            get { return ProductInfoHelper.IsTrial; }
        }

		public uint TrialDaysLeft
		{
			get
			{
				return (uint)ProductInfoHelper.DaysRemaining;
			}
		}

		public string DaysUntilTrialwareExpiresMessageText
		{
			get
			{
				// Picks the singular message for exactly one day and the general message for every
				// other count, zero included. Both messages receive the count as argument {0}.
				var daysLeft = TrialDaysLeft;

				return (daysLeft == 1) ?
					String.Format(BenefitsSummary.Properties.Resources.Trialware_Message_WillExpireOneDay, daysLeft) :
					String.Format(BenefitsSummary.Properties.Resources.Trialware_Message_WillExpire, daysLeft);
			}
		}

		public string DBInitTimeText
		{
			get
			{
				// This text and EarliestDBInitTimeText format the same date-only DBInitTime; only
				// the resource string differs.
				return (String.Format(BenefitsSummary.Properties.Resources.DSHBRD_CTBDT_StartDate, DBInitTime));
			}

		}
		public string EarliestDBInitTimeText
		{
			get
			{
				return (String.Format(BenefitsSummary.Properties.Resources.DSHBRD_CTBDT_Earliest_StartDate, DBInitTime));
			}
		}

		/*
		 * Description : Used for day filtering. 
		 * Displaying in controls like NumericUpDownControl
		 */
		public List<string> DayFilterValues
		{
			get
			{
				return _dayFilterValues;
			}
		}

		public bool IsExpired
		{
			get
			{
				// Counterpart of ShouldShowTrialwareBannerOnStart: true only for a trial whose
				// remaining days are exactly zero.
				return ProductInfoHelper.IsTrial && (this.TrialDaysLeft == 0);
			}
		}
		
		public bool IsIntelliMemoryEnabled
		{
			get 
			{
				// Masks the manager's feature bits with the IntelliMemory flag; any overlapping
				// bit makes the result true. IsIntelliWriteEnabled below tests its own flag the
				// same way.
				return !(0 == (_dashboardManager.EnabledFeatures & (long)EnabledFeatures.IntelliMemory));
			}
		}
		
		public bool IsIntelliWriteEnabled
		{
			get 
			{
				return !(0 == (_dashboardManager.EnabledFeatures & (long)EnabledFeatures.IntelliWrite));
			}
		}
		
		public bool IsFilePerformanceOptimizationEnabled
		{
			get
			{
                // True when any one of IntelliFill, FrequentlyAccessedFiles or
                // BackgroundDefragmentation is set in the mask, since each test is ORed into the
                // result.
                Boolean result = !(0 == (_dashboardManager.EnabledFeatures & (long)EnabledFeatures.IntelliFill));
                result |= !(0 == (_dashboardManager.EnabledFeatures & (long)EnabledFeatures.FrequentlyAccessedFiles));
				result |= !(0 == (_dashboardManager.EnabledFeatures & (long)EnabledFeatures.BackgroundDefragmentation));
				return result;
			}
		}

		/*
		 * Description : Used for hour filtering. 
		 * Displaying in controls like NumericUpDownControl
		 */
		public List<string> HourFilterValues
		{
			get
			{
				return _hourFilterValues;
			}
		}

		#endregion DataMembers

        #region DataMemberManupulation

        /// <summary>
        /// Shared formatting for response time and IOPS. Any nonzero value gets three decimals, so
        /// even 0.0004 prints as "0.000". Only an exact zero prints as a bare "0". The decimal
        /// separator follows the current culture.
        /// </summary>
        private string getDecimalNum(double numDec)
        {
            string format = "0.000";
            if (numDec == 0)
            {
                format = "0";
            }
            return numDec.ToString(format);
        }

        /// <summary>
        /// Maps the selector position to a DaySelection value. Positions 0 to 6 are the fixed
        /// ranges, in the order of _dayFilterValues; 7 is Custom; anything else falls back to
        /// Since_Installation. The value is stored locally, written into the NetworkScanner
        /// singleton's DaySelection field, and then the main window is asked to refresh.
        /// </summary>
        public void DayHourSelectionChanged(int dayIndex, int hourIndex, DateTime startDate, DateTime endDate)
        {
            int daySelection = (int)DaySelection.Since_Installation;

            switch (dayIndex)
            {
                case 0:
                    daySelection = (int)DaySelection.Since_Installation;
                    break;
                case 1:
                    daySelection = (int)DaySelection.Last_24_Hours;
                    break;
                case 2:
                    daySelection = (int)DaySelection.Last_7_Days;
                    break;
                case 3:
                    daySelection = (int)DaySelection.Last_30_Days;
                    break;
                case 4:
                    daySelection = (int)DaySelection.Last_60_Days;
                    break;
                case 5:
                    daySelection = (int)DaySelection.Last_3_Months;
                    break;
                case 6:
                    daySelection = (int)DaySelection.Last_6_Months;
                    break;
                case 7:
                    daySelection = (int)DaySelection.Custom;
                    break;
                default:
                    daySelection = (int)DaySelection.Since_Installation;
                    break;
            }

            _daySelectionIndex = daySelection;

            // Interlocked.Exchange writes the scanner's field atomically and with a full memory
            // fence, which matters if the scanner reads the field on another thread.
            Interlocked.Exchange(ref NetworkScanner.GetInstance().DaySelection, daySelection);

            // If no main window exists yet, or it is not the application's MainWindow type, no
            // refresh is requested; the stored selection still stands.
            if (System.Windows.Application.Current.MainWindow != null)
            {
                BenefitsSummary.MainWindow mainWindow = System.Windows.Application.Current.MainWindow as BenefitsSummary.MainWindow;

                if (mainWindow != null)
                {
                    mainWindow.AutoRefresh();
                }
            }
        }

        /// <summary>
        /// Called by the view when the data selector changes. It only translates the position into
        /// a type and does not touch any series.
        /// </summary>
        internal Dashboard24HrDataType DataSelectorSelectionChanged(int dataIndex)
        {
           return GetDataType(dataIndex);
        }

        private Dashboard24HrDataType GetDataType(int dataIndex)
        {
          // Selector positions are zero-based and the series keys start at 1. Index 0 gives value
          // 1 and index 14 gives value 15. An index outside that range gives a type with no
          // series, and GetDataSeries throws for it once the dictionary has been filled.
          return (Dashboard24HrDataType)(dataIndex + 1);
        }

        /// <summary>
        /// Before the first update the dictionary is empty, so a fresh empty series is returned
        /// instead of a lookup that would throw. After the first update, every key from 1 to 15
        /// exists.
        /// </summary>
        internal DataSeries GetDataSeries(Dashboard24HrDataType dataType)
        {

            if (_HourDataDictionary.Count == 0)
            {
                return new DataSeries();
            }
            return _HourDataDictionary[dataType];
            
        }

        internal string GetYFormatter(Dashboard24HrDataType dataType)
        {
            // Composite format strings for the chart's Y axis. The default is whole numbers with
            // grouping. Memory, total throughput and response time get one decimal; MB per second,
            // cache size, IOPS and time saved get two. For example, 1234.567 shows as "1,235",
            // "1,234.6" or "1,234.57" under a culture with comma grouping.
            string formatStr = "{0:n0}";

            switch (dataType)
            {
                case Dashboard24HrDataType.AvgAvailMem:
                    formatStr = "{0:n1}";  
                    break;  
                case Dashboard24HrDataType.AvgMemUsedByIM:
                    formatStr = "{0:n1}";  
                    break;  
                case Dashboard24HrDataType.Throughput:
                    formatStr = "{0:n1}";  
                    break;  
                case Dashboard24HrDataType.ThroughputMBps:
                    formatStr = "{0:n2}";  
                    break;  
                case Dashboard24HrDataType.CacheHitIOSizeGB:
                    formatStr = "{0:n2}";  
                    break;
                case Dashboard24HrDataType.IOPS:
                    formatStr = "{0:n2}";  
                    break;
                case Dashboard24HrDataType.IOTimeSaved:
                    formatStr = "{0:n2}";  
                    break;
                case Dashboard24HrDataType.IOResponseTime:
                    formatStr = "{0:n1}";
                    break;
            }


            return formatStr;

        }

        internal DSHBrdMemoryStatus GetMemoryStatus()
        {
            // Starts as Normal and stays Normal if either average is zero. The two checks run in
            // sequence, so the lower threshold can override Warning: 2500 gives Warning, 1500
            // passes both tests and ends as Error, and 4000 stays Normal.
            DSHBrdMemoryStatus memStatus = DSHBrdMemoryStatus.Normal;

            if ((0 != _dashboardManager.avaiMemAvg) && (0 != _dashboardManager.usedMemAvg))
            {
                if (_dashboardManager.avaiMemAvg < MEM_WARNING_THRESHOLD)
                {
                    memStatus = DSHBrdMemoryStatus.Warning;
                }

                if (_dashboardManager.avaiMemAvg < MEM_ERROR_THRESHOLD)
                {
                    memStatus = DSHBrdMemoryStatus.Error;
                }
            }
            return memStatus;
        }

        #endregion

        #region PropertyChangeNotifications - DataSeries Expanded

        public bool TotIOElimCountExpanded
        {
            get 
            {
                return _TotIOElimCountExpanded;
            }
            set
            {
                _TotIOElimCountExpanded = value;
            }
        }

        public bool ReadIOElimPctExpanded
        {
            get
            {
                return _ReadIOElimPctExpanded;
            }
            set
            {
                _ReadIOElimPctExpanded = value;
            }
        }

        public bool ReadIOElimCountExpanded
        {
            get
            {
                return _ReadIOElimCountExpanded;
            }
            set
            {
                _ReadIOElimCountExpanded = value;
            }
        }

        public bool WriteIOElimPctExpanded
        {
            get
            {
                return _WriteIOElimPctExpanded;
            }
            set
            {
                _WriteIOElimPctExpanded = value;
            }
        }

        public bool WriteIOElimCountExpanded
        {
            get
            {
                return _WriteIOElimCountExpanded;
            }
            set
            {
                _WriteIOElimCountExpanded = value;
            }
        }

        public bool AvgAvailMemExpanded
        {
            get
            {
                return _AvgAvailMemExpanded;
            }
            set
            {
                _AvgAvailMemExpanded = value;
            }
        }


        public bool AvgMemUsedByIMExpanded 
        {
            get
            {
                return _AvgMemUsedByIMExpanded;
            }
            set
            {
                _AvgMemUsedByIMExpanded = value;
            }
        }

        public bool CacheHitIOSizeGBExpanded 
        {
            get
            {
                return _CacheHitIOSizeGBExpanded;
            }
            set
            {
                _CacheHitIOSizeGBExpanded = value;
            }
        }

        public bool ReadWritePctExpanded
        {
            get
            {
                return _ReadWritePctExpanded;
            }
            set
            {
                _ReadWritePctExpanded = value;
            }
        }

        public bool IOResponseTimeExpanded
        {
            get
            {
                return _IOResponseTimeExpanded;
            }
            set
            {
                _IOResponseTimeExpanded = value;
            }
        }

        public bool ThroughputExpanded
        {
            get
            {
                return _ThroughputExpanded;
            }
            set
            {
                _ThroughputExpanded = value;
            }
        }

        public bool ThroughputMBpsExpanded
        {
            get
            {
                return _ThroughputMBpsExpanded;
            }
            set
            {
                _ThroughputMBpsExpanded = value;
            }
        }

        public bool FragsPreventedByIWExpanded
        {
            get
            {
                return _FragsPreventedByIWExpanded;
            }
            set
            {
                _FragsPreventedByIWExpanded = value;
            }
        }

        public bool IOPSExpanded
        {
            get
            {
                return _IOPSExpanded;
                
            }
            set
            {
                _IOPSExpanded = value;
            }
        }

        public bool IOTimeSavedExpanded
        {
            get
            {
                return _IOTimeSavedExpanded;
            }
            set
            {
                _IOTimeSavedExpanded = value;
            }
        }

        /// <summary>
        /// Sets all fifteen flags to false, then calls Refresh, which raises Updated so listeners
        /// can redraw the panels.
        /// </summary>
        internal void CollapseAll()
        {
            this.TotIOElimCountExpanded = false;
            this.ReadIOElimPctExpanded = false;
            this.ReadIOElimCountExpanded = false;
            this.WriteIOElimPctExpanded = false;
            this.WriteIOElimCountExpanded = false;
            this.AvgAvailMemExpanded   = false;
            this.AvgMemUsedByIMExpanded = false;
            this.CacheHitIOSizeGBExpanded = false;
            this.ReadWritePctExpanded = false;
            this.IOResponseTimeExpanded = false;
            this.ThroughputExpanded = false;
            this.ThroughputMBpsExpanded = false;
            this.FragsPreventedByIWExpanded = false;
            this.IOTimeSavedExpanded = false;
            this.IOPSExpanded = false;
            this.Refresh();
        } 

        /// <summary>
        /// Mirror of CollapseAll, with every flag set to true before the same Refresh.
        /// </summary>
        internal void ExpandAll()
        {
            this.TotIOElimCountExpanded = true ;
            this.ReadIOElimPctExpanded = true ;
            this.ReadIOElimCountExpanded = true ;
            this.WriteIOElimPctExpanded = true ;
            this.WriteIOElimCountExpanded = true ;
            this.AvgAvailMemExpanded = true ;
            this.AvgMemUsedByIMExpanded = true ;
            this.CacheHitIOSizeGBExpanded = true ;
            this.ReadWritePctExpanded = true ;
            this.IOResponseTimeExpanded = true ;
            this.ThroughputExpanded = true ;
            this.ThroughputMBpsExpanded = true ;
            this.FragsPreventedByIWExpanded = true ;
            this.IOTimeSavedExpanded = true ;
            this.IOPSExpanded = true;

            this.Refresh();
        }


        #endregion

        #region PrintOverrides

        public override List<ReportParameter> ReportParameters
        {
            get
            {
                // Collects named parameters for the report, and each name has to match a parameter
                // declared in the report definition. The values come from the same getters the
                // screen binds to, so a print before the first update carries the not-available
                // text for most figures. The product parameter reads the main window's title, so a
                // main window must exist when this runs.
                var parameters = new List<ReportParameter>();

                parameters.AddParameter("Product", System.Windows.Application.Current.MainWindow.Title);
				parameters.AddParameter("IOEliminatedTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_IOEliminated_Title);
                parameters.AddParameter("BenefitsTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_Benefits_Title_Print);
                // The date-range parameter receives the scanned-machines summary from
                // PrintableNetworkSummary, not the text from PrintableDateSelection.
                parameters.AddParameter("DateRangeString", this.PrintableNetworkSummary);
                parameters.AddParameter("TotalIOTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_TotalIOEliminated);
                parameters.AddParameter("ReadIOTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_ReadIOEliminated);
                parameters.AddParameter("WriteIOTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_WriteIOEliminated);

                parameters.AddParameter("TotalIOCount", this.NumofTotalIOEliminated);
                parameters.AddParameter("ReadIOCount", this.NumofReadIOEliminated);
                parameters.AddParameter("ReadIOPct", this.ReadIOEliminatedPercent);
                parameters.AddParameter("WriteIOCount", this.NumofWriteIOEliminated);
                parameters.AddParameter("WriteIOPct", this.WriteIOEliminatedPercent);

                parameters.AddParameter("IOTimeSavedTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_IOTime_Saved);
                parameters.AddParameter("IOTimeSaved", this.IOSAVE_Time_DDHHMMSS);

                parameters.AddParameter("FSOPTTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_FileSysOptimization_Title);

                parameters.AddParameter("FragsPrevTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_FragmentsPrevented);
                parameters.AddParameter("FragsPrevented", this.FragmentsPreventedAndElim);
                parameters.AddParameter("FSConsolidatedTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_FreeSpaceConsolidated);
                parameters.AddParameter("FSConsolidated", this.FreeSpaceConsolidated);

                parameters.AddParameter("T1_IOPerfTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_IOPerformance_Title_Print);
                parameters.AddParameter("T1_IOPS_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_Perf_IOPS);

                parameters.AddParameter("T1_IOPS_Avg", this.IOPS);
                parameters.AddParameter("T1_IOPS_Min", this.IOPSMin); 
                parameters.AddParameter("T1_IOPS_Max", this.IOPSMax);
                parameters.AddParameter("T1_MBPS_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_Perf_mb_Per_Sec);
                parameters.AddParameter("T1_MBPS_Avg", this.ThroughputPerSec);
                parameters.AddParameter("T1_MBPS_Min", this.ThroughputPerSecMin); 
                parameters.AddParameter("T1_MBPS_Max", this.ThroughputPerSecMax);
                parameters.AddParameter("T1_IORT_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_IORT);
                parameters.AddParameter("T1_IORT_Avg", this.IOResponseTime);
                parameters.AddParameter("T1_IORT_Min", this.IOResponseTimeMin); 
                parameters.AddParameter("T1_IORT_Max", this.IOResponseTimeMax);

                parameters.AddParameter("T1_RD_WRT_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_PCT_READ_TOTAL);
                parameters.AddParameter("T1_RD_WRT_PCT", this.PercentIOReads);

                parameters.AddParameter("T1_TotalWrkLd_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_TotalWrkLoad_Section_Title);
                parameters.AddParameter("T1_TotalWrkLd", this.ThroughputTotal);

                parameters.AddParameter("T1_MEM_USAGE_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_MemoryUsage_Title);
                parameters.AddParameter("T1_MEM_Total_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_Memory);
                parameters.AddParameter("T1_MEM_Total", this.TotalRam);
                parameters.AddParameter("T1_DATA_FRM_CSH_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_ReadSizeFromCache);
                parameters.AddParameter("T1_DATA_FRM_CSH", this.DataFromCacheInGB);                                
                
                parameters.AddParameter("T1_AVAIL_MEM_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_AVAIL_MEM_TITLE);
                
                parameters.AddParameter("T1_AVAIL_MEM_Avg", this.AvaiMemAvg);
                parameters.AddParameter("T1_AVAIL_MEM_Min", this.AvaiMemMin);
                parameters.AddParameter("T1_AVAIL_MEM_Max", this.AvaiMemMax);
                parameters.AddParameter("T1_USED_MEM_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_USED_MEM_TITLE);

                parameters.AddParameter("T1_USED_MEM_Avg", this.UsedMemAvg); 
                parameters.AddParameter("T1_USED_MEM_Min", this.UsedMemMin);
                parameters.AddParameter("T1_USED_MEM_Max", this.UsedMemMax);
                  
                parameters.AddParameter("T2_ANALT_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_Analytics_Title_Print);
                parameters.AddParameter("T2_TotalIOElimChart_Title", BenefitsSummary.Properties.Resources.SystemOverviewView_TotalIOEliminated);
                parameters.AddParameter("T3_ReadUIElimTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_ReadIOEliminated);
                parameters.AddParameter("T3_ReadIOElimPctTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_PctReadIOEliminated);
                parameters.AddParameter("T3_WriteIOElimTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_WriteIOEliminated);
                parameters.AddParameter("T3_WriteIOElimPctTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_PctWriteIOEliminated); 
				parameters.AddParameter("T3_IOTimeSavedTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_ChartIOTimeSaved);
				parameters.AddParameter("T3_FragsPreventedTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_FragsPreventedIW); 
                parameters.AddParameter("T3_IOPSTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_Perf_IOPS);
                parameters.AddParameter("T3_ThroughputMBPS", BenefitsSummary.Properties.Resources.SystemOverviewView_ThroughputMBPerSec);

                parameters.AddParameter("T3_IORTTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_IORespTime);
                parameters.AddParameter("T3_RDWRTTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_ReadWritePct);

                parameters.AddParameter("T3_ThroughputGBTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_ThroughPutGBTotal);
                
                parameters.AddParameter("T3_DataFromCshTitle", BenefitsSummary.Properties.Resources.SystemOverviewView_DataSatisfiedFromCache);                
                 
                return parameters;
            }
        }

        public override List<ReportDataSource> ReportDataSources
        {
            get
            {
                // Renders 13 of the 15 hourly series to bitmaps using new chart controls, each
                // given the same Y format as the matching on-screen chart; the two memory series
                // are not rendered. Before the first update, GetDataSeries returns empty series,
                // so the charts are drawn from no points.
                var dataSources = new List<ReportDataSource>();

                DashBoard24HourChartControl cntlTotIOElimCount = new DashBoard24HourChartControl();
                cntlTotIOElimCount.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.TotIOElimCount);
                
                byte[] imgTotIOElimCount = PrintHelper.GenerateBitmapForReport(cntlTotIOElimCount, GetDataSeries(Dashboard24HrDataType.TotIOElimCount), this);

                DashBoard24HourChartControl cntlReadIOElimCount = new DashBoard24HourChartControl();
                cntlReadIOElimCount.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.ReadIOElimCount);
                byte[] imgReadIOElimCount = PrintHelper.GenerateBitmapForReport(cntlReadIOElimCount, GetDataSeries(Dashboard24HrDataType.ReadIOElimCount), this);


                DashBoard24HourChartControl cntlReadIOElimPct = new DashBoard24HourChartControl();
                cntlReadIOElimPct.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.ReadIOElimPct);
                byte[] imgReadIOElimPct = PrintHelper.GenerateBitmapForReport(cntlReadIOElimPct, GetDataSeries(Dashboard24HrDataType.ReadIOElimPct), this);


                DashBoard24HourChartControl cntlWriteIOElimCount = new DashBoard24HourChartControl();
                cntlWriteIOElimCount.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.WriteIOElimCount);
                byte[] imgWriteIOElimCount = PrintHelper.GenerateBitmapForReport(cntlWriteIOElimCount, GetDataSeries(Dashboard24HrDataType.WriteIOElimCount), this);

                DashBoard24HourChartControl cntlWriteIOElimPct = new DashBoard24HourChartControl();
                cntlWriteIOElimPct.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.WriteIOElimPct);
                byte[] imgWriteIOElimPct = PrintHelper.GenerateBitmapForReport(cntlWriteIOElimPct, GetDataSeries(Dashboard24HrDataType.WriteIOElimPct), this);

                DashBoard24HourChartControl cntlIOTimeSaved = new DashBoard24HourChartControl();
                cntlIOTimeSaved.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.IOTimeSaved);
                byte[] imgIOTimeSaved = PrintHelper.GenerateBitmapForReport(cntlIOTimeSaved, GetDataSeries(Dashboard24HrDataType.IOTimeSaved), this);

                DashBoard24HourChartControl cntlFragsPrevented = new DashBoard24HourChartControl();
                cntlFragsPrevented.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.FragsPreventedByIW);
                byte[] imgFragsPrevented = PrintHelper.GenerateBitmapForReport(cntlFragsPrevented, GetDataSeries(Dashboard24HrDataType.FragsPreventedByIW), this);

                DashBoard24HourChartControl cntlIOPS = new DashBoard24HourChartControl();
                cntlIOPS.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.IOPS);
                byte[] imgIOPS = PrintHelper.GenerateBitmapForReport(cntlIOPS, GetDataSeries(Dashboard24HrDataType.IOPS), this);

                DashBoard24HourChartControl cntlThroughputMBPS = new DashBoard24HourChartControl();
                cntlThroughputMBPS.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.ThroughputMBps);
                byte[] imgThroughputMBPS = PrintHelper.GenerateBitmapForReport(cntlThroughputMBPS, GetDataSeries(Dashboard24HrDataType.ThroughputMBps), this);

                DashBoard24HourChartControl cntlIORespTime = new DashBoard24HourChartControl();
                cntlIORespTime.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.IOResponseTime);
                byte[] imgIORespTime = PrintHelper.GenerateBitmapForReport(cntlIORespTime, GetDataSeries(Dashboard24HrDataType.IOResponseTime), this);

                DashBoard24HourChartControl cntlReadWritePct = new DashBoard24HourChartControl();
                cntlReadWritePct.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.ReadWritePct);
                byte[] imgReadWritePct = PrintHelper.GenerateBitmapForReport(cntlReadWritePct, GetDataSeries(Dashboard24HrDataType.ReadWritePct), this);

                DashBoard24HourChartControl cntlThroughputGB = new DashBoard24HourChartControl();
                cntlThroughputGB.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.Throughput);
                byte[] imgThroughputGB = PrintHelper.GenerateBitmapForReport(cntlThroughputGB, GetDataSeries(Dashboard24HrDataType.Throughput), this);

                DashBoard24HourChartControl cntlDataSatisfiedCache = new DashBoard24HourChartControl();
                cntlDataSatisfiedCache.chartControl.DisplayFormatY = GetYFormatter(Dashboard24HrDataType.CacheHitIOSizeGB);
                byte[] imgDataSatisfiedCache = PrintHelper.GenerateBitmapForReport(cntlDataSatisfiedCache, GetDataSeries(Dashboard24HrDataType.CacheHitIOSizeGB), this);


                DashBoardReportDataSet.ChartsDataTable dsCharts = new DashBoardReportDataSet.ChartsDataTable();

                // The images are passed by position, so their order must match the column order of
                // ChartsDataTable; swapping two would put a chart under the wrong title in the
                // report.
                dsCharts.AddChartsRow(   imgTotIOElimCount
                                            , imgReadIOElimCount
                                            , imgReadIOElimPct
                                            , imgWriteIOElimCount
                                            , imgWriteIOElimPct
                                            , imgIOTimeSaved
                                            , imgFragsPrevented

                                            , imgIOPS
                                            , imgThroughputMBPS
                                            , imgIORespTime
                                            , imgReadWritePct
                                            , imgThroughputGB
                                            , imgDataSatisfiedCache
                                        );

                // The name given here links this table to the report's dataset of the same name.
                dataSources.AddDataSource("ChartsDataSet", dsCharts);


                return dataSources;
            }
        }
 
        public string PrintableDateSelection
        {
            get
            {
                // Starts with the localized day-frame prefix followed by the label of the current
                // day choice.
                string printableDate = BenefitsSummary.Properties.Resources.Reports_DshBrd_Print_DayFrame;
                printableDate += _dayFilterValues[_daySelectionIndex];
                DateTime startDate ,endDate; 
                // These defaults cover Since_Installation, which has no case below: from the
                // install date to today.
                startDate = DBInitTime.Date;
                endDate = DateTime.Now.Date;

                switch (_daySelectionIndex)
                {
                    case (int)DaySelection.Last_24_Hours:
                        startDate = DateTime.Now.AddDays(-1).Date;
                        break;
                    case (int)DaySelection.Last_7_Days:
                        startDate = DateTime.Now.AddDays(-7).Date;
                        break;
                    case (int)DaySelection.Last_30_Days:
                        startDate = DateTime.Now.AddDays(-30).Date;
                        break;
                    case (int)DaySelection.Last_60_Days:
                        startDate = DateTime.Now.AddDays(-60).Date;
                        break;
                    case (int)DaySelection.Last_3_Months:
                        // Three and six months are counted as 90 and 180 days here.
                        startDate = DateTime.Now.AddDays(-90).Date;
                        break;
                    case (int)DaySelection.Last_6_Months:
                        startDate = DateTime.Now.AddDays(-180).Date;
                        break;
                    case (int)DaySelection.Custom:
                        // A custom choice prints today as both the start and the end of the range.
                        startDate = DateTime.Now.Date;
                        endDate = DateTime.Now.Date;
                        break;
                }

                // A range reaching back before installation is clipped to the install date. For
                // example, Last_30_Days on a system installed ten days ago prints the install date
                // as its start.
                if (startDate < DBInitTime.Date)
                {
                    startDate = DBInitTime;
                }

                // Final shape: prefix and label, then " (start - end)" in the current culture's
                // short date format.
                printableDate = printableDate 
                                            + " (" 
                                            + startDate.ToShortDateString()
                                            + " - "
                                            + endDate.ToShortDateString()
                                            + ")"; 
                return printableDate;

            }
        }

		public string PrintableNetworkSummary
		{
			get
			{
                // When ProductInfoHelper.ProductCode equals the constant compared here, the
                // summary is just the product name.
                if (ProductInfoHelper.ProductCode == ProductInfoHelper.VLOCITY_PROD_CODE)
                {
                    return ProductInfoHelper.ProductName;
                }
                else
                {
                    // Otherwise the localized post-scan title is filled with the count of
                    // successful scans as {0} and the total as {1}, both taken from the scanner's
                    // list, which is fetched once for each count.
                    String scannedMachinesSummary = String.Format(BenefitsSummary.Properties.Resources.HOME_WINDOW_Title_PostScan, NetworkScanner.GetInstance().GetScanList().TotalSuccess, NetworkScanner.GetInstance().GetScanList().Total);
                    return scannedMachinesSummary;
                }
			}
		}

        #endregion
    }
}
