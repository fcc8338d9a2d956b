/*
 * Stand-in for the game plug-in host's SDK, which can't be had here: the plug-in contracts with
 * only the members the plug-in implements, and the few namespaces and enums its files import.
 */
using System;
using System.Drawing;
using VoK.Sdk.Ddo.Models;

namespace VoK.Sdk
{
    public enum GameId { DDONA }
}

namespace VoK.Sdk.Plugins
{
    public interface IPluginUI
    {
        float? FocusedOpacity { get; }
        Image ToolbarImage { get; }
        bool EnabledInCharacterSelection { get; }
        object UserInterfaceForm { get; }
        bool CanResize();
        Tuple<int, int> MinSize { get; }
        Tuple<int, int> InitialSize();
    }

    public interface IDdoPlugin
    {
        string Name { get; }
        string Description { get; }
        string Author { get; }
        Version Version { get; }
        Version MinimumVersion();
        Guid PluginId { get; }
        string PluginKey { get; }
        GameId Game { get; }
        IPluginUI GetPluginUI();
        void Initialize(IDdoGameDataProvider dataProvider, string dataPath);
        void Terminate();
    }
}

namespace VoK.Sdk.Ddo.Models
{
    /// <summary>The host's game data; the plug-in only hands it on.</summary>
    public interface IDdoGameDataProvider { }
}
