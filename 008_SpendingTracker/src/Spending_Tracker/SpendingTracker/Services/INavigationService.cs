/*
 * Navigation contract: go back, or move to a page chosen from the PageName enum, optionally
 * carrying a parameter object.
 */
namespace SpendingTracker.Services
{
    /// <summary>
    /// Navigation service abstract interface
    /// </summary>
    public interface INavigationService
    {
        #region Methods

        void GoBack();
        void NavigateTo(PageName pageName);
        /// <summary>
        /// Parameters are an untyped object, so the caller and the destination page must agree on
        /// the runtime type passed.
        /// </summary>
        void NavigateTo(PageName pageName, object parameters);

        #endregion
    }

  
    #region PageName enumeration

    /// <summary>
    /// All of the available pages
    /// </summary>
    public enum PageName
    {
        Hub,
        TransactionsPage,
        ReportsPage,
        CategoriesPage,
        ProfilesPage,
        BackupsPage,
        SettingsPage,
        TransactionPage,
        CategoryPage,
        ProfilePage,
        ExportPage,
        ProUpgradePage,
        PasscodePage,
        WhatsNewPage
    }

    #endregion
}
