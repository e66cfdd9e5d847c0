/*
 * Names the shop items whose counts the player data keeps.
 */
namespace ZombieKiller
{
    public enum EShopItemID
    {
        FirstAidKid,
        Grenade,
        SniperAmmo
    }
}
