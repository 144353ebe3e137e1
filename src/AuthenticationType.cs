/*
 * Names two authentication modes, ENotebook and Specified, with fixed integer values.
 */
namespace LanveTec.ENMarket.InventoryIntegration
{
    internal enum AuthenticationType
    {
        ENotebook = 0,
        Specified = 1,
    }
}
