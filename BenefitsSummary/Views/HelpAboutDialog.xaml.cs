/*
 * Shows an about view inside this dialog's ActiveItem content host and sets the dialog's window
 * icon from the product information helper.
 */
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;
using BenefitsSummary.Utils;

namespace BenefitsSummary.Views
{
    /// <summary>
    /// Interaction logic for HelpAboutDialog.xaml
    /// </summary>
    public partial class HelpAboutDialog 
    {
        private Zalvodor.Views.AboutVlocityView _abtVlocity = new Zalvodor.Views.AboutVlocityView();

        /// <summary>
        /// Default Constructor
        /// </summary>
        public HelpAboutDialog()
        {
            InitializeComponent();
                
            // ActiveItem only exists after InitializeComponent, so the view is placed afterwards.
            ActiveItem.Content = _abtVlocity;
            Icon =  ProductInfoHelper.GetProductIcon();
        }
    }
}
