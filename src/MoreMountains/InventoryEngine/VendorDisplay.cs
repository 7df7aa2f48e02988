namespace MoreMountains.InventoryEngine
{
    /// <summary>
    /// The inventory screen's display of the open shop's goods. Vendor.SetupVendorDisplay points it
    /// at the shop's inventory; PanelsSlider turns its navigation off while another panel shows.
    /// </summary>
    public class VendorDisplay : InventoryDisplay
    {
    }
}
