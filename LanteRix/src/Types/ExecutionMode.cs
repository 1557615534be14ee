/*
 * Chooses where settings and logs are stored; None matches no location.
 */
namespace LanteRix.Types {
    public enum ExecutionMode {
        Default = 0,
        Installed = 1,
        PortableApps = 2,
        Debug = 3,
        None = 4,
    }
}
