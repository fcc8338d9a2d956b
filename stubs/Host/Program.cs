/*
 * Example host: stands in for the game's plug-in host, which can't be had here. It does the
 * host's part for one plug-in: creates it, prints its registration, initializes it with a data
 * provider stand-in and the folder holding its data file, shows its form until it is closed, and
 * terminates it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LGS;
using VoK.Sdk.Ddo.Models;

namespace Host
{
    internal class GameDataProvider : IDdoGameDataProvider { }

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            CraftingWizardPlugin plugin = new CraftingWizardPlugin();
            Console.WriteLine($"{plugin.Name} {plugin.Version} by {plugin.Author}: {plugin.Description}");
            Console.WriteLine($"Id {plugin.PluginId}, game {plugin.Game}, host {plugin.MinimumVersion()} or later");

            plugin.Initialize(new GameDataProvider(), Path.GetDirectoryName(typeof(CraftingWizardPlugin).Assembly.Location));
            var ui = plugin.GetPluginUI();
            Console.WriteLine($"Toolbar image {ui.ToolbarImage.Size}, initial size {ui.InitialSize()}");
            Application.Run((Form)ui.UserInterfaceForm);
            plugin.Terminate();
        }
    }
}
