/*
 * Two kinds of coin addition: TopDeal and BuyFromShop.
 */
namespace ZombieKiller
{
    public enum ETypeOfAddCoins
    {
        TopDeal,
        BuyFromShop
    }
}
