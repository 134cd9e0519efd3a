/*
 * Contract for a form that exposes one editable server address string.
 */
namespace RalriLio.Office.WordAddin.PDF
{
public interface IEmailServerAddressForm
{
    #region Properties

    string ServerAddress
    {
        get;
        set;
    }

    #endregion
}
}
