using System.Collections.Generic;
using System.Linq;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;

namespace GALSAZA.Core.Managers
{
    public static class NavigationManager
    {
        static readonly GeneralActions[] _drawerActions =
        {
            GeneralActions.Dashboard,
            GeneralActions.Reports,
            GeneralActions.AddNote,
            GeneralActions.AI,
            GeneralActions.Calving,
            GeneralActions.PregnancyCheck,
            GeneralActions.ChangeGroup,
            GeneralActions.AssignTag,
            GeneralActions.RemoveTag,
            GeneralActions.Milk,
            GeneralActions.Settings,
            GeneralActions.About,
            GeneralActions.LogOut
        };

        static Dictionary<GeneralActions, MenuViewModel> _menuItems;

        public static void InitManager()
        {
            _menuItems = new Dictionary<GeneralActions, MenuViewModel>();
            foreach (var action in _drawerActions)
            {
                var name = action.ToString();
                _menuItems[action] = new MenuViewModel
                {
                    Section = action,
                    Title = LocalSettings.GetTranslation(name, name),
                    ImageUrl = "menu_" + name.ToLowerInvariant(),
                    SelectedImageUrl = "menu_" + name.ToLowerInvariant() + "_selected",
                    CurrentImageUrl = "menu_" + name.ToLowerInvariant()
                };
            }
        }

        public static List<MenuViewModel> GetAvailableDrawerActions()
        {
            var actions = _drawerActions.Where(a => a != GeneralActions.Milk || LocalSettings.IsFeatureSupported("milkCapabilities"));
            return GetAllowedActions(actions.ToArray());
        }

        public static List<MenuViewModel> GetAllowedActions(params GeneralActions[] actions)
        {
            if (_menuItems == null)
            {
                InitManager();
            }

            var available = LocalSettings.GetAvailableActions(actions);
            return available.Where(a => _menuItems.ContainsKey(a)).Select(a => _menuItems[a]).ToList();
        }
    }
}
