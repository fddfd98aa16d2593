/*
 * Keeps one integer slot per commerce record category, readable and writable across threads
 * because every field is volatile.
 */
namespace Commerce.Indexing{
internal class RecordIndexTable{internal volatile int AccountIndex;
internal volatile int ContactIndex;
internal volatile int OrderIndex;
internal volatile int InvoiceIndex;
internal volatile int PaymentIndex;
internal volatile int ShipmentIndex;
internal volatile int ProductIndex;
internal volatile int CategoryIndex;
internal volatile int RegionIndex;
internal volatile int CurrencyIndex;
internal volatile int TaxIndex;
internal volatile int DiscountIndex;
internal volatile int ReturnIndex;
internal volatile int SupplierIndex;
/// <summary>
/// Every slot starts at -1 rather than the default 0, so a stored 0 can be told apart from a slot
/// never set.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public RecordIndexTable(){
AccountIndex=-1;
ContactIndex=-1;
OrderIndex=-1;
InvoiceIndex=-1;
PaymentIndex=-1;
ShipmentIndex=-1;
ProductIndex=-1;
CategoryIndex=-1;
RegionIndex=-1;
CurrencyIndex=-1;
TaxIndex=-1;
DiscountIndex=-1;
ReturnIndex=-1;
SupplierIndex=-1;
}
}
}
