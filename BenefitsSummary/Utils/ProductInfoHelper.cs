/*
 * Maps the configured product code to a fixed table of per-product display data, and holds
 * version, license and install status set from outside. The product-dependent properties call
 * GetInfo on every read, which reads Settings.Default.ProductCode each time. So a change to that
 * setting shows up on the next read. The version, license and install properties start at their
 * type defaults (0, null, false) until something assigns them. IsTrial and IsPausedByBA derive
 * yes/no answers from those raw values.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System;
using BenefitsSummary.Properties;

namespace BenefitsSummary.Utils
{
    public static class ProductInfoHelper
    {
        #region Product code values
        /// <summary>
        /// These codes are the keys of dictProductInfo_ and are compared against
        /// Settings.Default.ProductCode and by the report window's logo choice.
        /// </summary>
        public const int ZALVODOR_PROD_CODE = 1;
        public const int VLOCITY_PROD_CODE = 7;
        public const int VMC_PROD_CODE = 10;
        #endregion

        public static string ProductName
        {
            get { return GetInfo().ProductName; }
        }

        public static int ProductCode
        {
            get { return GetInfo().ProductCode; }
        }

        public static string IconSource
        {
            get { return GetInfo().IconURL; }
        }

        public static string WindowName
        {
            get { return GetInfo().MainWindowName; }
        }

        public static string MainTitle
        {
            get { return GetInfo().MainWindowTitle; }
        }

        public static int VerMajor { get; set; }
        public static int VerMinor { get; set; }
        public static int VerBuild { get; set; }
        public static int VerRevision { get; set; }

        public static string FullVersionNumber
        {
            get
            {
                return string.Format("{0}.{1}.{2}.{3}", VerMajor, VerMinor, VerBuild, VerRevision);
            }
        }

        public static string LicType { get; set; }
        public static string Edition { get; set; }
        /// <summary>
        /// The match ignores case, so "trial" and "Trial" both give true; null, empty or any other
        /// value gives false.
        /// </summary>
        public static bool IsTrial
        {
            get
            {
                if (string.IsNullOrEmpty(LicType)) return false;

                if (LicType.ToUpper().Equals("TRIAL")) return true;

                return false;
            }
        }
        public static int DaysRemaining { get; set; }
        public static string InstallDate { get; set; }
        public static bool RebootRequired { get; set; }

        public static int BAPhase { get; set; }

        /// <summary>
        /// Only phases 1, 2, 3, 4, 7 and 8 count as paused; every other value, including the
        /// default 0, returns false.
        /// </summary>
        public static bool IsPausedByBA()
        {
            bool isBAPaused = false;
            if (BAPhase == 1 || //Waiting for start
                BAPhase == 2 || //Wait for start timed out
                BAPhase == 3 || //Cannot run on battery, so job will not run
                BAPhase == 4 || //Battery power too low to run the job
                BAPhase ==7 || //There was an error trying to display the Battery Aware dialog
                BAPhase ==8) //User pressed Cancel on the User Prompt dialog.
                isBAPaused = true;
            return isBAPaused;
        }

        /// <summary>
        /// Holds the display data for one product: the code, name, main window name and title, and
        /// the icon path used to build a pack URI.
        /// </summary>
        private class ProductInfo
        {
            public int ProductCode;
            public string ProductName;
            public string MainWindowName;
            public string MainWindowTitle;
            public string IconURL;

            public ProductInfo(int pdtCode, string pdtName, string wndName, string mainTitle, string icnURL)
            {
                this.ProductCode = pdtCode;
                this.ProductName = pdtName;
                this.MainWindowName = wndName;
                this.MainWindowTitle = mainTitle;
                this.IconURL = icnURL;
            }
        }

        /// <summary>
        /// Built once when the type initializes and never changed afterwards. Each entry's key
        /// equals the code stored inside its ProductInfo.
        /// </summary>
        private static Dictionary<int, ProductInfo> dictProductInfo_ =
            new Dictionary<int, ProductInfo>
                {
                    {
                        ZALVODOR_PROD_CODE, //Zalvodor Administrator
                        new ProductInfo(
                            ZALVODOR_PROD_CODE,
                            "Zalvodor Administrator",
                            "Zalvodor Administrator",
                            "Benefits Summary",
                            "/Product.ico"
                        )
                    },
                    {
                        VLOCITY_PROD_CODE, //V-locity standalone
                        new ProductInfo(
                            VLOCITY_PROD_CODE,
                            "V-locity",
                            "V-locity",
                            "V-locity",
                            "/V-locity4.ico"
                        )
                    },
                    {
                        VMC_PROD_CODE, //V-locity Management Console
                        new ProductInfo(
                            VMC_PROD_CODE,
                            "VMC",
                            "V-locity Management Console",
                            "VMC Benefits Summary",
                            "/V-locity4.ico"
                        )
                    },
                };

        /// <summary>
        /// Returns the info of the current product.
        /// </summary>
        private static ProductInfo GetInfo()
        {
            // Codes missing from the table, including 0, fall back to the Zalvodor Administrator
            // entry, so this never returns null.
            int curProd = Settings.Default.ProductCode;

            if (dictProductInfo_.ContainsKey(curProd))
            {
                return dictProductInfo_[curProd];
            }

            //ELSE: Return default of Zalvodor Administrator
            return dictProductInfo_[ZALVODOR_PROD_CODE];
        }

        public static BitmapFrame GetProductIcon()
        {
            string iconURL = "pack://application:,,," + IconSource;
            var iconUri = new Uri(iconURL, UriKind.RelativeOrAbsolute);
            return BitmapFrame.Create(iconUri);

        }
    }
}
