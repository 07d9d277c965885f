namespace LORVORIX.MobileCustomer.Popup
{
    /// <summary>
    /// The attachment and name-change pages keep a field of this popup; none of them opens it.
    /// </summary>
    public class AttachmentPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
    }
}
