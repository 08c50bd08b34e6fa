/*
 * Hooks WPF startup to initialize Zalvodor.Framework.Execute with the dispatcher first.
 */
namespace BenefitsSummary {
    
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
        
        /// <summary>
        /// OnStartup
        /// </summary>
        protected override void OnStartup(System.Windows.StartupEventArgs e) {
            // Comes before base.OnStartup, so Startup event handlers run after this
            // initialization.
            Zalvodor.Framework.Execute.InitializeWithDispatcher();
            base.OnStartup(e);
        }
    }
}
