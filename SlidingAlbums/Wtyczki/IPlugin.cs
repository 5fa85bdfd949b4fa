/*
 * Contract each plugin implements: read-only text properties, string arrays of players and player
 * paths, and a list-creating method.
 */
using System;

namespace SlidingAlbums.Wtyczki
{
    public interface IPlugin
    {
        /// <summary>
        /// Only member with a setter, holding the plugin's IPluginShare reference.
        /// </summary>
        IPluginShare pluginShare {get;set;}
        string Name { get;}//Wymagane
        string Version { get;}//Wymagane
        string Author { get; }//Wymagane
        string Format { get; }//Wymagane
        string[] PlayerPaths { get; }//Wymagane
        string[] Players { get; }//Wymagane
        void CreateLists(string PlayerPath, bool          onlyPlaylists);//Wymagane
    }
}
