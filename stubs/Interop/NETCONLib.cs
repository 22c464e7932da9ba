// Stands in for the Windows network connections COM type library (NETCONLib): the interfaces the
// connection-sharing (ICS) check uses. Creating the sharing manager fails here, as under Mono.
using System.Collections;

namespace NETCONLib
{
    public interface INetConnection
    {
    }

    public interface INetSharingConfiguration
    {
        bool SharingEnabled { get; }
    }

    public interface INetSharingEveryConnectionCollection : IEnumerable
    {
    }

    public interface INetSharingManager
    {
        INetSharingEveryConnectionCollection EnumEveryConnection { get; }
        INetSharingConfiguration get_INetSharingConfigurationForINetConnection(INetConnection pNetConnection);
    }
}
