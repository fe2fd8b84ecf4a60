/*
 * Options panel bound to the output manager's view model, which is resolved from the dependency
 * container. The first time its visibility changes, it asks that view model to check for output
 * updates. The handler removes itself, so the check runs at most once per control instance.
 */
using System.Windows;
using System.Windows.Controls;
using static TechSmith.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Outputs.Options
{
    /// <summary>
    /// Interaction logic for OutputOptionsControl.xaml
    /// </summary>
    public partial class OutputOptionsControl : UserControl
    {
        public OutputOptionsControl()
        {
            this.DataContext = DependencyContainer.Resolve<IOutputManager>().ViewModel;

            InitializeComponent();

            IsVisibleChanged += OnIsVisibleChanged;
        }

        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing first means a later hide or show never repeats the check.
            IsVisibleChanged -= OnIsVisibleChanged;

            var vm = (OutputsViewModel)DataContext;

            if (vm.CheckForOutputUpdates.CanExecute(null))
            {
                vm.CheckForOutputUpdates.Execute(null);
            }
        }
    }
}
