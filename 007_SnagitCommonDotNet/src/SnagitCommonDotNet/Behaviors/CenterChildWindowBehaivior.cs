/*
 * Picks where an attached window first appears: centered on the screen when the parent reported by
 * ParentHandleProvider is maximized, otherwise centered on its owner.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet.Utilities;
using TechSmith.DependencyInjection;

namespace SnagitCommonDotNet.Behaviors
{
    public sealed class CenterChildWindowBehaivior : Behavior<Window>
    {
        /// <summary>
        /// Resolved from the dependency container when the behavior is constructed, so
        /// ParentHandleProvider must already be registered by then.
        /// </summary>
        private readonly ParentHandleProvider _parentHandlerProvider = Dependency.DependencyContainer.Resolve<ParentHandleProvider>();

        protected override void OnAttached()
        {
            if (_parentHandlerProvider.IsMaximized)
            {
                AssociatedObject.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                AssociatedObject.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}
