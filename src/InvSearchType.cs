/*
 * Names three inventory search modes with fixed integer values zero to two.
 */
namespace LanveTec.ENMarket.InventoryIntegration
{
    internal enum InvSearchType
    {
        DirectSearch = 0,
        HitListNamesSearch = 1,
        HitListDetailsSearch = 2,
    }
}
