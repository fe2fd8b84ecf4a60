/*
 * Builds the menu item view models for one output's plugin menu. GetOutputMenuViewModels walks
 * OutputViewModel.Menu and adds a null entry for each item that isn't a ButtonOutputMenuItem. Each
 * button gets a RelayCommand that first runs a preparation action chosen by plugin id, then an
 * action that runs the button's callback and the shared output command in an order set by its
 * timing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Outputs
{
	public class OutputMenuFactory
	{
		private readonly OutputViewModel _outputVm;
		private readonly ICommand _outputCommand;

		public OutputMenuFactory(OutputViewModel outputVm, ICommand outputCommand)
		{
			_outputVm = outputVm;
			_outputCommand = outputCommand;
		}

		public IEnumerable<MenuItemVm> GetOutputMenuViewModels()
		{
			var menuViewModels = new List<MenuItemVm>();
			var menu = _outputVm.Menu;
			if (menu == null)
			{
				return menuViewModels;
			}

			// Built once per call and reused for every button. In a combined delegate it is
			// invoked before the item's own action.
			var resetPluginAction = GetPreMenuAction();
			foreach (var menuItem in menu)
			{
				var button = menuItem as ButtonOutputMenuItem;
				if (button == null)
				{
					// separater
					menuViewModels.Add(null);
					continue;
				}

				var vm = new MenuItemVm()
				{
					Text = button.Text,
					CommandParameter = _outputVm
				};
				// If OutputTiming matches none of the cases, this stays null. Adding null leaves
				// only the preparation action in the command.
				Action<OutputViewModel> menuItemAction = null;
				switch (button.OutputTiming)
				{
					case MenuItemOutputTiming.BeforeOutput:
						menuItemAction = _ => button.Callback?.Invoke();
						break;
					case MenuItemOutputTiming.AfterOutput:
						// AfterOutput runs the output command before the callback.
						// BeforeAndAfterOutput runs the callback first.
						menuItemAction = (outputVm) =>
						{
							_outputCommand.Execute(outputVm);
							button.Callback?.Invoke();
						};
						break;
					case MenuItemOutputTiming.BeforeAndAfterOutput:
						menuItemAction = (outputVm) =>
						{
							button.Callback?.Invoke();
							_outputCommand.Execute(outputVm);
						};
						break;
				}

				vm.Command = new RelayCommand<OutputViewModel>(resetPluginAction + menuItemAction);
				menuViewModels.Add(vm);
			}

			return menuViewModels;
		}

		private Action<OutputViewModel> GetPreMenuAction()
		{
			var controller = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<IOutputController>();
			// These two ids are also checked in Outputter.OutputAsync. Here the Prepare calls'
			// return values are not used.
			switch (_outputVm.PluginId)
			{
				case "{672CDBDB-0270-4eb9-83EC-216377522D21}":
					return ignored =>
					{
						controller.PrepareScreencast();
					};
				case "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}":
					return ignored =>
					{
						controller.PrepareRelay();
					};
				default:
					return ignored => { };
			}
		}
	}
}
