/*
 * Declares a single method, RegPlugin, which accepts an IPlugin to register.
 */
using System.Xml.Serialization;

namespace SlidingAlbums.Wtyczki
{
    public interface IPluginShare
    {        
        void RegPlugin(IPlugin plug);
    }
}
