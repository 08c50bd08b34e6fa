/*
 * Tracks scan progress for a screen: each progress event sets a formatted progress string and
 * marks data as available, then Refresh notifies all bound properties and raises Updated on the UI
 * thread. When the product code equals VLOCITY_PROD_CODE, progress events are ignored and a
 * different description is shown.
 */
using System;
using System.ComponentModel.Composition;
using Benefits.Core;
using BenefitsSummary.Properties;
using BenefitsSummary.Utils;
using Zalvodor.Framework;

namespace Zalvodor.ViewModels
{
    public class ScanStatusViewModel : DkScreen
    {
        public bool BenefitsDataAvailable { get; set; }
        public string ProgressString { get; set; }
        public event System.Action Updated;

        public string ScanConnectDescription
        {
            get
            {
                if (ProductInfoHelper.ProductCode == ProductInfoHelper.VLOCITY_PROD_CODE)
                    return Resources.ConnectLocal_Description;
                else
                    return Resources.ScanStatus_Description;
            }
        }

        public ScanStatusViewModel()
        {
            this.BenefitsDataAvailable = false;
        }

        public override void Refresh()
        {
            base.Refresh();
            // Listeners on Updated run only after base.Refresh has notified every property.
            Execute.OnUIThread(this.Updated);
        }

        public void NWScanner_ProgressChanged(object source, Benefits.Core.RemoteScanner.ProgressEventArgs evt)
        {
            // Under this product code BenefitsDataAvailable keeps its constructor value of false.
            if (ProductInfoHelper.ProductCode == ProductInfoHelper.VLOCITY_PROD_CODE)
                return;

            BenefitsDataAvailable = true;
            // The resource format receives Completed then Total, for example 3 and 10.
            ProgressString = string.Format(Resources.ScanStatus_ProgressText, evt.Completed, evt.Total);
            Refresh();
        }
    }
}
