/*
 * Holds one category's editable fields for binding, raises PropertyChanged on each change, and
 * saves or deletes through CategoryManager. After a save or delete it broadcasts
 * RefreshCategoriesSignal and RefreshTransactionsSignal on the default Messenger, which
 * CategoriesViewModel uses to rebuild its lists. Services come from the constructor or, for
 * instances made without them, from restoreServices; DeleteCommand needs navService and IconImage
 * needs appService. Identity is the Id alone: Equals and GetHashCode ignore every other field.
 */
using System;
using Newtonsoft.Json;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Managers;
using SpendingTracker.Models;
using SpendingTracker.Messages;
using SpendingTracker.Services;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// This is the View Model class for the CategoryPage. This
    /// ViewModel holds properties for the Category View Tags and implements a Model Event so that
    /// the ViewModel expose a set of event hooks and eliminate the need for ViewModel to
    /// have any direct knowledge of the View.
    /// </summary>
    public class CategoryViewModel : MyViewModelBase
    {
        //********************
        // READ ONLY FIELDS
        //********************
        private INavigationService navService;
        private IAlertService alertService;
        private IAppService appService;
        private int id;
        private string name = string.Empty;
        /// <summary>
        /// New instances default to the Expense type.
        /// </summary>
        private string type = "Expense";
        private string icon = string.Empty;
        private string colour;
        private string colourTemp;
        private int usedCount;
        /// <summary>
        /// Set by the Icon, Colour, ColourTemp and UsedCount setters but not by Id, Name or Type;
        /// none of those setters raises IsDirty's change.
        /// </summary>
        private bool isDirty = false;
        private RelayCommand saveCommand;
        private RelayCommand deleteCommand;
        private RelayCommand removeColourCommand;
        private RelayCommand removeIconCommand;

        /// <summary>
        /// Initializes a new instance of the CategoryViewModel class.
        /// </summary>
        [PreferredConstructor]
        public CategoryViewModel(INavigationService navService, IAlertService alertService, IAppService appService)
        {
            this.navService = navService;
            this.alertService = alertService;
            this.appService = appService;
        }

        /// <summary>
        /// Leaves all three services null until restoreServices is called.
        /// </summary>
        public CategoryViewModel() { }

        public void restoreServices()
        {
            // Fetches the services from SimpleIoc.Default, so they must be registered there before
            // this runs.
            navService = SimpleIoc.Default.GetInstance<INavigationService>();
            alertService = SimpleIoc.Default.GetInstance<IAlertService>();
            appService = SimpleIoc.Default.GetInstance<IAppService>();
        }

        public CategoryViewModel Clone()
        {
            // Shallow copy: the service references and strings are the same objects as the
            // original's, and Id is kept, so the copy Equals the original.
            return (CategoryViewModel)MemberwiseClone();
        }

        public string Title
        {
            get
            {
                // An empty Name, as given to drafts by CategoriesViewModel.AddCommand, produces
                // New Category.
                if (Name.Length == 0)
                {
                    return "New Category";
                }
                else
                {
                    return "Edit Category";
                }
            }
        }

        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                {
                    return;
                }
                id = value;
                RaisePropertyChanged("Id");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name == value)
                {
                    return;
                }

                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string Type
        {
            get { return type; }
            set
            {
                if (type == value)
                {
                    return;
                }

                type = value;
                RaisePropertyChanged("Type");
            }
        }

        public string IconImage
        {
            get
            {
                // Without an app service, for example after the parameterless constructor, the
                // image path is empty.
                if (appService == null) return "";
                return appService.getBaseAssetsUri() + "/Categories/Grey/" + Icon + "@2x.png";
            }
        }

        public string Icon
        {
            get { return icon; }
            set
            {
                if (icon == value)
                {
                    return;
                }

                icon = value;
                isDirty = true;
                RaisePropertyChanged("Icon");
                // IconImage is computed from Icon, so its change is raised as well.
                RaisePropertyChanged("IconImage");
            }
        }

        public string Colour
        {
            get { return colour; }
            set
            {
                if (colour == value)
                {
                    return;
                }

                colour = value;
                isDirty = true;
                RaisePropertyChanged("Colour");
            }
        }

        public string ColourTemp
        {
            get { return colourTemp; }
            set
            {
                if (colourTemp == value)
                {
                    return;
                }

                colourTemp = value;
                isDirty = true;
                RaisePropertyChanged("ColourTemp");
            }
        }

        public int UsedCount
        {
            get { return usedCount; }
            set
            {
                if (usedCount == value)
                {
                    return;
                }

                usedCount = value;
                isDirty = true;
                RaisePropertyChanged("UsedCount");
            }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                // Unlike the other setters, this one raises a change even when the value is
                // unchanged.
                isDirty = value;
                RaisePropertyChanged("IsDirty");
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return saveCommand
                    ?? (saveCommand = new RelayCommand(
                    () =>
                    {
                        saveCategory(this);
                    }));
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                return deleteCommand
                    ?? (deleteCommand = new RelayCommand(
                    () =>
                    {
                        deleteCategory(this);
                        // Navigation needs navService, so this command can't run on instances
                        // created with null services.
                        navService.NavigateTo(PageName.CategoriesPage);
                    }));
            }
        }

        public RelayCommand RemoveColourCommand
        {
            get
            {
                return removeColourCommand
                    ?? (removeColourCommand = new RelayCommand(
                    () =>
                    {
                        // Setting null goes through the Colour setter, so the category is marked
                        // dirty.
                        Colour = null;
                    }));
            }
        }

        public RelayCommand RemoveIconCommand
        {
            get
            {
                return removeIconCommand
                    ?? (removeIconCommand = new RelayCommand(
                    () =>
                    {
                        // use_emoji is the marker that hasIcon checks for; the icon is replaced
                        // with it rather than cleared.
                        Icon = "use_emoji";
                    }));
            }
        }

        //********************
        // METHODS
        //********************

        public bool isExpense()
        {
            return this.Type == "Expense";
        }

        public bool isIncome()
        {
            return this.Type == "Income";
        }

        public bool isCarry()
        {
            return this.Type == "Carry";
        }

        public bool isTransfer()
        {
            return this.Type == "Transfer";
        }

        public bool hasIcon()
        {
            // False for a null Icon or any value containing use_emoji, such as the one
            // RemoveIconCommand sets.
            return Icon != null && !Icon.Contains("use_emoji");
        }

        public string saveCategory(CategoryViewModel category)
        {
            // response is never changed, so callers always get Success back.
            var response = "Success";

            // Save first, then broadcast: CategoriesViewModel rebuilds on RefreshCategoriesSignal,
            // and transaction views reload on RefreshTransactionsSignal.
            CategoryManager.Instance.updateCategory(category, null, true);

            // Broadcast Change
            var msg = new RefreshCategoriesSignal();
            Messenger.Default.Send(msg);
            // Broadcast Change
            var msg2 = new RefreshTransactionsSignal();
            Messenger.Default.Send(msg2);

            return response;
        }

        public string deleteCategory(CategoryViewModel category)
        {
            var response = "Success";

            // Same order as saveCategory: remove first, then tell listeners to rebuild.
            CategoryManager.Instance.removeCategory(category, null, true);

            // Broadcast Change
            var msg = new RefreshCategoriesSignal();
            Messenger.Default.Send(msg);
            // Broadcast Change
            var msg2 = new RefreshTransactionsSignal();
            Messenger.Default.Send(msg2);

            return response;
        }

        //*************************
        // STANDARD BOILERPLATE CODE
        //*************************

        public override bool Equals(System.Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to CategoryViewModel return false.
            CategoryViewModel p = obj as CategoryViewModel;
            if ((object)p == null)
            {
                return false;
            }

            // Return true if the fields match:
            return (id == p.id);
        }

        public bool Equals(CategoryViewModel p)
        {
            // If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            // Return true if the fields match:
            return (id == p.id);
        }

        public override int GetHashCode()
        {
            // Returns the Id so that categories that are equal by Equals also hash alike.
            return id;
        }

        public override string ToString()
        {
            // Returns the Name, so controls that display an object's text show the category name.
            return this.Name;
        }
    }
}
