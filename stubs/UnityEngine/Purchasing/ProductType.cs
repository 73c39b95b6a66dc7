// Stand-in for Unity IAP's ProductType (UnityEngine.Purchasing): how a store product is sold.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A consumable can be bought again and again; a non-consumable is owned once.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }
}
