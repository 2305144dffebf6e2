// Stand-in for the Windows Firewall COM type library NetFwTypeLib (hnetcfg.dll, absent): the three
// interfaces 038 walks to read whether the current profile's firewall is on. No object implements them
// here; the firewall manager is made by its ProgID, which Mono cannot activate.
namespace NetFwTypeLib
{
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwProfile
    {
        bool FirewallEnabled { get; set; }
    }
}
