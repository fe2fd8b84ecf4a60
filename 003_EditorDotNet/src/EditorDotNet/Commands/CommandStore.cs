/*
 * A static facade that resolves ICommandStore from the dependency container on first use and
 * caches it. CommandStoreImpl is a registry-backed implementation that stores each CommandItem as
 * a boolean.
 */
using SnagitCommonDotNet.Registry;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.Commands
{
    public static class CommandStore
    {
        private static ICommandStore _commandStoreImpl;

        private static ICommandStore CommandStoreImpl
        {
            get => _commandStoreImpl ?? (_commandStoreImpl = DependencyContainer.Resolve<ICommandStore>());
        }

        public static bool GetValue(CommandItem item)
        {
            return CommandStoreImpl.GetValue(item);
        }

        public static void SetValue(CommandItem item, bool value)
        {
            CommandStoreImpl.SetValue(item, value);
        }

        /// <summary>
        /// Drops the cached store, so the next access resolves it from the container again.
        /// </summary>
        internal static void Reset()
        {
            _commandStoreImpl = null;
        }
    }

    internal sealed class CommandStoreImpl : RegistryConfigItemBase, ICommandStore
    {
        public CommandStoreImpl(IRegistryKeyWrapper keyWrapper) : base(keyWrapper)
        { }

        public bool GetValue(CommandItem item)
        {
            // Looks up the member's ConfigItem attribute and reads that registry value as a bool,
            // supplying false as the default.
            return GetValue<bool>(GetConfigItemAttribute<CommandItem>(item), false);
        }

        public void SetValue(CommandItem item, bool value)
        {
            SetValue(GetConfigItemAttribute<CommandItem>(item), value);
        }
    }
}
