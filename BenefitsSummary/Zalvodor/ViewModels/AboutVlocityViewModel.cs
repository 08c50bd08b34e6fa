using System.ComponentModel.Composition;
using BenefitsSummary.Utils;
using BenefitsSummary.Properties;
using Zalvodor.Contracts;
using Zalvodor.Framework;

namespace Zalvodor.ViewModels
{
    /// <summary>
    /// Shared creation policy makes MEF hand the same instance to every importer of IAboutVlocity.
    /// </summary>
    [Export(typeof(IAboutVlocity)),  PartCreationPolicy(CreationPolicy.Shared)]
    public class AboutVlocityViewModel : DkScreen, IAboutVlocity
    {
        public AboutVlocityViewModel()
        {
        }

        /// <summary>
        /// This routine returns the text used to display the AboutVlocity Product Version
        /// </summary>
        public string ProductVersion
        {
            get
            {
                // Read from the helper on every get, never cached here.
                return ProductInfoHelper.FullVersionNumber;
            }
        }

        /// <summary>
        /// This routine returns the text used to display the About Url page
        /// </summary>
        public string AboutUrl
        {
            get { return Resources.HelpAbout_Url; }
        }

        /// <summary>
        /// This routine returns the text used to display the product image url
        /// </summary>
        public string ProductImageUrl
        {
            get { return ProductInfoHelper.IconSource; }
        }

        public string AboutProductName
        {
            get { return ProductInfoHelper.ProductName; }
        }

        /// <summary>
        /// Returns the same value as AboutProductName, so the two always match.
        /// </summary>
        public string FullProductName
        {
            get { return ProductInfoHelper.ProductName; }
        }
    }
}
